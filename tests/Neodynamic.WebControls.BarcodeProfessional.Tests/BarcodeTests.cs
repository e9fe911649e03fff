using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Neodynamic.WebControls.BarcodeProfessional;
using Neodynamic.WebControls.Design;
using Xunit;

namespace Neodynamic.WebControls.BarcodeProfessional.Tests
{
	// What runs of the control's jobs here: the control itself, its page, handler and builder stop
	// at the hidden strings in its constructor (see the README), so these are the public checksum
	// helpers and the designer's Symbology drop-down.
	public class JobTests
	{
		[Fact]
		public void ChecksumHelpersThatNeedNoHiddenString()
		{
			Assert.Equal(7, BarcodeUtils.GetModulus10Checksum("12345"));
			Assert.Equal("42", BarcodeUtils.GetPpnChecksum("1112345678"));
			Assert.Equal(3, BarcodeUtils.GetDhlAwbChecksum("1234567890"));
		}

		sealed class EditorService : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
		{
			public Symbology Pick;
			public bool Closed;
			public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
			public void CloseDropDown() { Closed = true; }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
			// What a user does in the drop-down: highlight a row and click it.
			public void DropDownControl(Control control)
			{
				var list = (ListBox)control;
				for (int i = 0; i < list.Items.Count; i++)
					if (list.Items[i].ToString() == Pick.ToString()) list.SelectedIndex = i;
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
			}
			public IContainer Container { get { return null; } }
			public object Instance { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
		}

		[Fact]
		public void SymbologyDropDownReturnsTheClickedSymbology()
		{
			var editor = new SymbologyEditor();
			var svc = new EditorService { Pick = Symbology.QRCode };
			Assert.Equal(System.Drawing.Design.UITypeEditorEditStyle.DropDown, editor.GetEditStyle(svc));
			Assert.Equal(Symbology.QRCode, editor.EditValue(svc, svc, Symbology.Code128));
			Assert.True(svc.Closed);
		}
	}

	// Faults of part 020 that gave a wrong result, each through the control's own calls.
	public class FaultTests
	{
		[Fact]
		public void Isbt128CheckCharacterThirtySixIsAsterisk()
		{
			// "1": (0+1)*2 % 37 = 2, (38-2) % 37 = 36, the 37th character of ISO 7064 Mod 37-2.
			Assert.Equal("*", Isbt128Barcode.ComputeCheckCharacter("1"));
			Assert.Equal("I", Isbt128Barcode.ComputeCheckCharacter("A"));
		}

		[Fact]
		public void Isbt128LastDataStructureHasACheckFlag()
		{
			// As BarcodeRenderer reads it for the caption and DrawBars for the bars.
			int last = (int)Isbt128DataStructure.DS023;
			Assert.False(Isbt128Barcode.hasCheckDigit[last]);
			Assert.Equal(Isbt128Barcode.prefixes.Length, Isbt128Barcode.hasCheckDigit.Length);
		}

		[Fact]
		public void Code39SetIsNotTakenAsFullAscii()
		{
			// GetCode39Checksum and GetCode93Checksum ask this first; their encoders then stop at
			// the hidden strings, so it is called directly.
			var isExtended = typeof(BarcodeUtils).GetMethod("IsExtended", BindingFlags.NonPublic | BindingFlags.Static);
			Assert.False((bool)isExtended.Invoke(null, new object[] { "ABC$12 -./+%" }));
			Assert.True((bool)isExtended.Invoke(null, new object[] { "abc" }));
		}

		[Fact]
		public void EpsCmykComponentsAreClamped()
		{
			var c = new EpsCmykColor();
			c.Cyan = -0.2;
			c.Black = 1.5;
			c.Magenta = 0.4;
			Assert.Equal(0d, c.Cyan);
			Assert.Equal(1d, c.Black);
			Assert.Equal(0.4d, c.Magenta);
		}

		[Fact]
		public void HanXinBitStreamIsPaddedToWholeCodewords()
		{
			// "1234" gives a bit stream that is not a multiple of eight, which BuildMatrix cuts into
			// 8-bit codewords. The symbol itself stops at Han Xin tables filled in no part, so the
			// bit stream is read directly.
			var hanXin = new HanXinCodeBarcode();
			typeof(HanXinCodeBarcode).GetField("InputCodes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(hanXin, new int[] { '1', '2', '3', '4' });
			string bits = (string)typeof(HanXinCodeBarcode).GetMethod("EncodeDataBits", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hanXin, null);
			Assert.Equal(0, bits.Length % 8);
		}

		[Fact]
		public void SettingsHashIsRightWhenRequestsHashAtTheSameTime()
		{
			// The page keys its stored image by this hash of the serialized settings.
			string[] texts = new string[32];
			string[] expected = new string[texts.Length];
			using (var sha = System.Security.Cryptography.SHA1.Create())
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i] = new string((char)('A' + i), 2000 + i);
					expected[i] = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.Unicode.GetBytes(texts[i]))).Replace("-", "");
				}
			int wrong = 0;
			System.Threading.Tasks.Parallel.For(0, 4000, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 8 }, n =>
			{
				string hash = null;
				try { hash = BarcodeSettingsCodec.HashText(texts[n % texts.Length]); } catch (Exception) { }
				if (hash != expected[n % texts.Length]) System.Threading.Interlocked.Increment(ref wrong);
			});
			Assert.Equal(0, wrong);
		}
	}
}
