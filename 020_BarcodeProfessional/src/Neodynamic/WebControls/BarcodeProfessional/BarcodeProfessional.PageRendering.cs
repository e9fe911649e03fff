using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Neodynamic.WebControls.BarcodeProfessional
{

	/// <summary>
	/// Barcode Professional ASP.NET Server Control
	/// </summary>
	public partial class BarcodeProfessional : WebControl, IHttpHandler, ICloneable
	{

		#region EPS rendering methods

		/// <summary>
		/// Save barcode as EPS vector format to a Stream.
		/// </summary>
		/// <param name ="stream">Barcode is saved to this stream</param>
		/// <param name ="encoding">The encoding used to write the text of the file.</param>
		public void SaveEpsImage(System.IO.Stream stream, System.Text.Encoding encoding)
		{
			SizeF sizeFit = System.Drawing.SizeF.Empty;

			if (this.FitBarsAreaToSize.Width != 0 && this.FitBarsAreaToSize.Height != 0)
				sizeFit = new SizeF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Height));

			WriteEpsToStream(this, stream, encoding, sizeFit, null);
		}

		/// <summary>
		/// Save barcode as EPS vector format to a file.
		/// </summary>
		/// <param name ="filename">The full file path to save the barcode</param>
		/// <param name ="encoding">The encoding used to write the text of the file.</param>
		public void SaveEpsImage(string filename, System.Text.Encoding encoding)
		{
			SizeF sizeFit = System.Drawing.SizeF.Empty;

			if (this.FitBarsAreaToSize.Width != 0 && this.FitBarsAreaToSize.Height != 0)
				sizeFit = new SizeF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Height));

			using (System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
			{
				WriteEpsToStream(this, stream, encoding, sizeFit, null);
			}
		}


		/// <summary>
		/// Save barcode as CMYK EPS vector format to a Stream.
		/// </summary>
		/// <param name ="stream">Barcode is saved to this stream</param>
		/// <param name ="encoding">The encoding used to write the text of the file.</param>
		/// <param name="cmykBarcodeColors">Spot color values used for the colored portions of the barcode in CMYK EPS format.</param>
		public void SaveEpsImage(System.IO.Stream stream, System.Text.Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
		{
			SizeF sizeFit = System.Drawing.SizeF.Empty;

			if (this.FitBarsAreaToSize.Width != 0 && this.FitBarsAreaToSize.Height != 0)
				sizeFit = new SizeF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Height));
			
			WriteEpsToStream(this, stream, encoding, sizeFit, cmykBarcodeColors);
		}

		/// <summary>
		/// Save barcode as CMYK EPS vector format to a file.
		/// </summary>
		/// <param name ="filename">The full file path to save the barcode</param>
		/// <param name ="encoding">The encoding used to write the text of the file.</param>
		/// <param name="cmykBarcodeColors">Spot color values used for the colored portions of the barcode in CMYK EPS format.</param>
		public void SaveEpsImage(string filename, System.Text.Encoding encoding, EpsCmykBarcodeColors cmykBarcodeColors)
		{	
			SizeF sizeFit = System.Drawing.SizeF.Empty;

			if (this.FitBarsAreaToSize.Width != 0 && this.FitBarsAreaToSize.Height != 0)
				sizeFit = new SizeF((float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Width), (float)BarcodeHelpers.ToInches(this.BarcodeUnit, this.FitBarsAreaToSize.Height));
			

			using (System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create))
			{
				WriteEpsToStream(this, stream, encoding, sizeFit, cmykBarcodeColors);
			}
		}

		

		#endregion

		#region Canvas drawing methods

		/// <summary>
		/// Draws the barcode to a Graphics canvas specifying the Canvas offset coordinates and the resulting barcode bars area size desired.
		/// </summary>
		/// <param name ="graphic">The Graphics canvas object to draw the barcode on.</param>
		/// <param name ="pt">The Point that specifies the upper-left corner of the barcode region with respect to Canvas coordinates.</param>
		/// <param name ="barsAreaSize">The requested size of the barcode bars area.</param>
		public void  DrawOnCanvas(System.Drawing.Graphics graphic, PointF pt, SizeF barsAreaSize)
		{
			this.DrawBarcode(graphic, pt, barsAreaSize);
		}

		/// <summary>
		/// Draws the barcode to a Graphics canvas specifying the Canvas offset coordinates.
		/// </summary>
		/// <param name ="graphic">The Graphics canvas object to draw the barcode on.</param>
		/// <param name ="pt">The Point that specifies the upper-left corner of the barcode region with respect to Canvas coordinates.</param>
		public void  DrawOnCanvas(System.Drawing.Graphics graphic, PointF pt)
		{
			DrawOnCanvas(graphic, pt, System.Drawing.SizeF.Empty);
		}
		
		/// <summary>
		/// Draws the barcode to a Graphics canvas starting from location 0,0.
		/// </summary>
		/// <param name ="graphic">The Graphics canvas object to draw the barcode on.</param>
		public void  DrawOnCanvas(System.Drawing.Graphics graphic)
		{
			DrawOnCanvas(graphic, System.Drawing.PointF.Empty);
		}


		/// <summary>
		/// Draws, scaling the barcode and the location, to a Graphics canvas with specified scale factor the barcode.
		/// </summary>
		/// <param name ="graphic">The Graphics canvas object to draw the barcode on.</param>
		/// <param name ="pt">The Point that specifies the upper-left corner of the barcode region with respect to Canvas coordinates.</param>
		/// <param name ="barsAreaSize">The requested size of the barcode bars area.</param>
		/// <param name ="scale">Scale factor for the barcode bars area and location.</param>
		public void  DrawOnCanvas(System.Drawing.Graphics graphic, PointF pt, SizeF barsAreaSize, float scale)
		{
			float PageScale = graphic.PageScale;

			System.Drawing.Drawing2D.GraphicsContainer container = graphic.BeginContainer();

			graphic.PageScale = PageScale * scale;

			this.DrawOnCanvas(graphic, new PointF((pt.X/scale),  (pt.Y/scale)), barsAreaSize);

			graphic.EndContainer(container);
		}
		

		/// <summary>
		/// Draws, scaling the barcode and the location, to a Graphics canvas with specified scale factor the barcode.
		/// </summary>
		/// <param name ="graphic">The Graphics canvas object to draw the barcode on.</param>
		/// <param name ="pt">The Point that specifies the upper-left corner of the barcode region with respect to Canvas coordinates.</param>
		/// <param name ="scale">Scale factor for the barcode bars area and location.</param>
		public void  DrawOnCanvas(System.Drawing.Graphics graphic, PointF pt,  float scale)
		{
			DrawOnCanvas(graphic, pt, System.Drawing.SizeF.Empty, scale);
		}
		#endregion

		#region Private Internal Implementation

		
		private Alignment GetOppositeAlignment(Alignment value)
		{
			Alignment result = Alignment.AboveCenter;
			
			switch (value)
			{
				case Alignment.AboveCenter:
					result = Alignment.BelowCenter;
					break;
				case Alignment.AboveLeft:
					result = Alignment.BelowLeft;
					break;
				case Alignment.AboveRight:
					result = Alignment.BelowRight;
					break;
				case Alignment.AboveJustify:
					result = Alignment.BelowJustify;
					break;

				case Alignment.BelowCenter:
					result = Alignment.AboveCenter;
					break;
				case Alignment.BelowLeft:
					result = Alignment.AboveLeft;
					break;
				case Alignment.BelowRight:
					result = Alignment.AboveRight;
					break;
				case Alignment.BelowJustify:
					result = Alignment.AboveJustify;
					break;
			}   //end switch
					
			return result;
		}


		
		
		internal static System.Drawing.Imaging.ImageFormat ToImageFormat(BarcodeImageFormat value)
		{
			System.Drawing.Imaging.ImageFormat imgf = System.Drawing.Imaging.ImageFormat.Gif;
			switch (value)
			{
				case BarcodeImageFormat.Bmp:
					imgf = System.Drawing.Imaging.ImageFormat.Bmp;
					break;
				case BarcodeImageFormat.Gif:
					imgf = System.Drawing.Imaging.ImageFormat.Gif;
					break;
				case BarcodeImageFormat.Jpeg:
					imgf = System.Drawing.Imaging.ImageFormat.Jpeg;
					break;
				case BarcodeImageFormat.Png:
					imgf = System.Drawing.Imaging.ImageFormat.Png;
					break;
				case BarcodeImageFormat.Tiff:
					imgf = System.Drawing.Imaging.ImageFormat.Tiff;
					break;
			}
			return imgf;
		}


		private string ApplySupplement(string text)
		{
			
			string result = text;

			if (text == null)
				return "";

			if (result.Length == 0)
				return "";

			if (this.EanUpcSupplement == Supplement.Digits2)
			{
				if (text.Length >= 2)
					return text.Substring(0, 2);
				else
					return text;
			}
			else if (this.EanUpcSupplement == Supplement.Digits5)
			{
				if (text.Length >= 5)
					return text.Substring(0, 5);
				else
					return text.PadLeft(5, '0');
			}
			else
				return "";
			
		}

		

		#endregion

		#region Overrides
 
		/// <summary>
		/// Creates the empty collection for controls from this class. Useful to create a control that does not have child controls.
		/// </summary>
		/// <returns>an EmptyControlCollection uninstantiated object</returns>
		protected override ControlCollection CreateControlCollection()
		{
			return new EmptyControlCollection(this);
		}

		private void HookPageEvents()
		{

			this.Parent.Init += new EventHandler(HandlePreRender);
			this.Parent.PreRender+= new EventHandler(HandlePreRender);
		}

		/// <summary>
		/// Raises the Init event and hooks the parent control's Init and PreRender events.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			HookPageEvents();
		}


		private void HandlePreRender(object s, EventArgs e)
		{

			if (System.Web.HttpContext.Current != null)
			{
				ServeBarcodeImage(Page.Request, Page.Response);	
			}

		}

		

		private static void RegisterClientScript(Page page)
		{
			RegisterClientScript(page, RenderingMethod.Default);
		}

		private static void RegisterClientScript(Page page, RenderingMethod renderingMethod)
		{
			if (renderingMethod == RenderingMethod.HttpHandler)
			{
				page.ClientScript.RegisterStartupScript(typeof(BarcodeProfessional), BarcodeStrings.LabelText03, 
					BarcodeStrings.LabelText11 + BarcodeStrings.LabelText09 + BarcodeStrings.LabelText12, false);
			}
			else
			{
				string aspxls = page.Request.FilePath.Substring(page.Request.FilePath.LastIndexOf(@"/") + 1);
				page.ClientScript.RegisterStartupScript(typeof(BarcodeProfessional), BarcodeStrings.LabelText03, 
					BarcodeStrings.LabelText11 + aspxls + BarcodeStrings.LabelText12, false);
			}
		}


		private static void ServeBarcodeImage(HttpRequest request, HttpResponse response)
		{

			if (request[BarcodeStrings.LabelText10] != null && 
				 request[BarcodeStrings.LabelText03] != null)
			{

				BarcodeProfessional bc;
				string storageId = request[BarcodeStrings.LabelText10];
				string sob;
				if (storageId == ((int)TemporaryStorage.Session).ToString())
					sob = (string)HttpContext.Current.Session[request[BarcodeStrings.LabelText03]];
				else if (storageId == ((int)TemporaryStorage.Application).ToString())
					sob = (string)HttpContext.Current.Application[request[BarcodeStrings.LabelText03]];
				else if (storageId == ((int)TemporaryStorage.Cache).ToString())
					sob = (string)HttpContext.Current.Cache[request[BarcodeStrings.LabelText03]];
				else
					sob = (string)request[BarcodeStrings.LabelText03];

				bc = BarcodeSettingsCodec.DeserializeBarcode(sob);

				if (bc != null)
				{
					System.Drawing.Imaging.ImageFormat imgf = ToImageFormat(bc.ImageFormat);

				
					response.Clear();

					response.ContentType = "image/" + imgf.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture);

					if (request[BarcodeStrings.LabelText04] != null)
						ApplyCacheHeaders(request, response);

					byte[] imgBytes = null;
					try
					{
						using (MemoryStream ms = new MemoryStream())
						{
							bc.Save(ms, imgf);

							imgBytes = ms.ToArray();
						}

					}
					catch(Exception ex)
					{
						if(bc.ErrorBehavior == ErrorBehavior.BlankImage)
						{
							using (System.Drawing.Bitmap img = BitmapUtils.CreateBlankImage())
							{
								using (MemoryStream ms = new MemoryStream())
								{
									img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
									imgBytes = ms.ToArray();
								}
							}

						}
						else if(bc.ErrorBehavior == ErrorBehavior.ErrorDescriptionImage)
						{
							using (System.Drawing.Bitmap img = BitmapUtils.RenderTextImage(ex.Message))
							{
								using (MemoryStream ms = new MemoryStream())
								{
									img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
									imgBytes = ms.ToArray();
								}
							}
						}
						else if(bc.ErrorBehavior == ErrorBehavior.ThrowException)
							throw ex;

					}


					response.BinaryWrite(imgBytes);

				}

				response.End();

				return;
			}

			if (request["wia"] != null)
				BarcodeImageHandler.ProcessBarcodeRequest(request, response);


		}



		
		private static void ApplyCacheHeaders(HttpRequest request, HttpResponse response)
		{
			try
			{

				string[] imgUrlParts = request[BarcodeStrings.LabelText04].Split('|');
				long t = long.Parse(imgUrlParts[0]);
				double s =  double.Parse(imgUrlParts[1]);


				
				DateTime cl = new DateTime(t);

				if (s >= 0)
					if (DateTime.Now.AddSeconds(s) > cl)
						cl = DateTime.Now.AddSeconds(s);

				if (cl > DateTime.MinValue)
				{
					response.Cache.SetExpires(cl);
					response.Cache.SetLastModified(DateTime.Now);
					response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
					response.Cache.SetValidUntilExpires(true);
				}
			}
			catch
			{
			}
		}



		/// <summary>
		/// Renders barcode HTML Image output
		/// </summary>
		/// <param name="writer">An HtmlTextWriter to write HTML Image output</param>
		private void RenderBarcodeTag(HtmlTextWriter writer)
		{
			if (EnvironmentHelper.IsTargetProcess())
				RenderDesignTime(writer);
			else
			{
				writer.WriteBeginTag("img");
				writer.WriteAttribute("id", this.ClientID);

				if (!this.EmbedAsBase64Image)
				{
					cachedCode = this.GetImageUrl();
                
					if(cachedCode != null)
						if(cachedCode.Length > 0)
							writer.WriteAttribute("src", cachedCode);
				}

				int actualWidth = 0;
				int actualHeight = 0;

                
				Bitmap bmp = null;
                
                byte[] imageBytes = null;

				try
				{

					bmp = this.GetBarcodeImage();

					if (bmp != null)
					{
						
						if (this.Dpi != 96)
						{
							actualWidth = (int)(bmp.Width * 96 / this.Dpi);
							actualHeight = (int)(bmp.Height * 96 / this.Dpi);
						}
						else
						{
							actualWidth = bmp.Width;
							actualHeight = bmp.Height;
						}

						this.Width = Unit.Pixel(actualWidth);
						this.Height = Unit.Pixel(actualHeight);


                        if (this.EmbedAsBase64Image)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                imageBytes = ms.ToArray();
                            }
                        }


						bmp.Dispose();
					}
				}
				catch (Exception ex)
				{
					if(this.ErrorBehavior == ErrorBehavior.BlankImage && this.EmbedAsBase64Image)
					{
                        using (System.Drawing.Bitmap img = BitmapUtils.CreateBlankImage())
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                imageBytes = ms.ToArray();
                            }
                        }

					}
					else if(this.ErrorBehavior == ErrorBehavior.ErrorDescriptionImage)
					{
                        using (System.Drawing.Bitmap img = BitmapUtils.RenderTextImage(ex.Message))
                        {
                            this.Width = Unit.Pixel(img.Width);
                            this.Height = Unit.Pixel(img.Height);
                            if (this.EmbedAsBase64Image)
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                    imageBytes = ms.ToArray();
                                }
                            }
                        }
					}
					else if(this.ErrorBehavior == ErrorBehavior.ThrowException)
						throw ex;

				}


                if(this.EmbedAsBase64Image)
                    writer.WriteAttribute("src", "data:image/png;base64," + Convert.ToBase64String(imageBytes));

				// tag height attribute
				string h = Height.ToString(CultureInfo.InvariantCulture);
				string w = Width.ToString(CultureInfo.InvariantCulture);

				writer.WriteAttribute("height", h);
				writer.WriteAttribute("width", w);

				// Render the alternate text
				string altText = AlternateText;
				if (altText != null && altText.Length > 0)
				{
					writer.WriteAttribute("alt", altText);
				}

				if(CssClass != null && CssClass.Length > 0)
				{
					writer.WriteAttribute("class", CssClass);
				}

				if (Style.Keys.Count > 0)
				{
					StringBuilder sb = new StringBuilder();

					foreach (string key in Style.Keys)
					{
						sb.Append(key);
						sb.Append(":");
						sb.Append(Style[key]);
						sb.Append(";");
					}
					writer.WriteAttribute("style", sb.ToString());
				}


				writer.Write(ResourceStrings.GetString(2108209234));
				
			}
			
		}




		/// <summary>
		/// Gets the URL (Uniform Resource Locator) to be used as HTML IMG element image source (src attribute).
		/// </summary>
		/// <returns>The URL to the output barcode</returns>
		private string GetImageUrl()
		{
            string url;
			try
			{
				if (this.RenderingMethod == Neodynamic.WebControls.BarcodeProfessional.RenderingMethod.Default)
				{
					string aspx = Page.ResolveUrl(Page.Request.FilePath.Substring(Page.Request.FilePath.LastIndexOf(@"/") + 1));
					url = aspx;
				}
				else
				{
					string aspx = this.Page.ResolveUrl(Page.Request.FilePath.Substring(0, Page.Request.FilePath.LastIndexOf(@"/") + 1) + BarcodeStrings.LabelText09);
					url = aspx;
				}

				if (this.UseAbsoluteUrl)
				{
					url = EnvironmentHelper.GetBaseUrl() + url;
				}


				int ts;
				string key;

				if (this.TemporaryStorage == TemporaryStorage.None)
				{
					ts = (int)TemporaryStorage.None;
					key = this.GetEncodedContent();
				}
				else
				{
					ts = (int) this.TemporaryStorage;
					string serialized = BarcodeSettingsCodec.SerializeBarcode(this);
					key = BarcodeSettingsCodec.HashText(serialized);

					if (TemporaryStorage == TemporaryStorage.Session)
						HttpContext.Current.Session.Add(key, serialized);
					else if (TemporaryStorage == TemporaryStorage.Application)
						HttpContext.Current.Application.Add(key, serialized);
					else if (TemporaryStorage == TemporaryStorage.Cache)
						HttpContext.Current.Cache.Insert(key, serialized);
				}

				return url + BarcodeStrings.LabelText02 + 
					BarcodeStrings.LabelText10  + BarcodeStrings.LabelText01  + ts.ToString() + "&" + 
					BarcodeStrings.LabelText03 + BarcodeStrings.LabelText01 + key + BuildCacheSuffix();
			}
			catch
			{
				return string.Empty;
			}
		}

		
		

		private string BuildImageQuery()
		{
			string key = this.GetEncodedContent();
			return BarcodeStrings.LabelText03 + BarcodeStrings.LabelText01 + key + BuildCacheSuffix();
		}

		private string BuildCacheSuffix()
		{
			if (this.UseCache)
			{
				return "&" + BarcodeStrings.LabelText04 + BarcodeStrings.LabelText01 + 
					this.CacheExpiresAtDateTime.Ticks.ToString(CultureInfo.InvariantCulture) +"|" + 
					this.CacheExpiresInSeconds.ToString();
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Renders BarcodeProfessional output during design time
		/// </summary>
		/// <param name="writer">An HtmlTextWriter to write HTML Image output</param>
		protected internal void RenderDesignTime(HtmlTextWriter writer)
		{
			string imageUrl;
			Bitmap img = null;
			System.Drawing.Imaging.ImageFormat imgf;
			int actualWidth = 0;
			int actualHeight = 0;
			StringBuilder sb;

			try
			{
				string tempFolderPath = System.IO.Path.GetTempPath();

				if (tempFolderPath == null)
					tempFolderPath = "C:\\temp\\"; 

				string outputFilePath = tempFolderPath + System.Guid.NewGuid().ToString();
				
				imageUrl = outputFilePath;

				// save image file
				imgf = ToImageFormat(this.ImageFormat);
				img = this.GetBarcodeImage();
				
				if (img != null)
				{
					if (this.Dpi != 96)
					{
						actualWidth = (int)(img.Width * 96 / this.Dpi);
						actualHeight = (int)(img.Height * 96 / this.Dpi);
					}
					else
					{
						actualWidth = img.Width;
						actualHeight = img.Height;
					}


                
					if(imgf == System.Drawing.Imaging.ImageFormat.Bmp)
						imageUrl += ".bmp";
					else if(imgf == System.Drawing.Imaging.ImageFormat.Gif)
						imageUrl += ".gif";
					else if(imgf == System.Drawing.Imaging.ImageFormat.Jpeg)
						imageUrl += ".jpg";
					else if(imgf == System.Drawing.Imaging.ImageFormat.Png)
						imageUrl += ".png";
					else if(imgf == System.Drawing.Imaging.ImageFormat.Tiff)
						imageUrl += ".tiff";

					img.Save(imageUrl, imgf);
				}
				

				if (img != null)
				{
					img.Dispose();
					img = null;
				}

				//Render the image
				sb = new StringBuilder(ResourceStrings.GetString(2108209388));
				sb.Append(imageUrl);

				sb.Append(ResourceStrings.GetString(2108209405));
            
				//render alt text
				if (this.AlternateText != String.Empty)
				{
					sb.Append(" alt=\"");
					sb.Append(this.AlternateText);
					sb.Append(ResourceStrings.GetString(2108209405));
				}

				sb.Append(ResourceStrings.GetString(2108209362));
            
				//render width and height
				sb.Append(" width=\"" + actualWidth + ResourceStrings.GetString(2108208946));
				sb.Append(" height=\"" + actualHeight + ResourceStrings.GetString(2108208946));

				//render style
				if (this.Style.Keys.Count > 0)
				{					
					sb.Append(" style=\"");
				}
            
				foreach (string key in this.Style.Keys)
				{
					sb.Append(key);
					sb.Append(":");
					sb.Append(this.Style[key]);
					sb.Append(";");
				}

				if (this.Style.Keys.Count > 0)
				{
					sb.Append(ResourceStrings.GetString(2108209405));
				}

				sb.Append(ResourceStrings.GetString(2108208922));

				writer.Write(sb.ToString());

				base.Width = Unit.Pixel(actualWidth);
				base.Height = Unit.Pixel(actualHeight);
			}
			catch

			{
				
			}
			
		}

		/// <summary>
		/// Gets the URL-encoded serialized settings of this instance.
		/// </summary>
		/// <returns>The URL-encoded serialized settings.</returns>
		private string GetEncodedContent()
		{
			return System.Web.HttpUtility.UrlEncode(BarcodeSettingsCodec.SerializeBarcode(this));
		}

		#endregion
    
	}


}
