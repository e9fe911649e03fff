using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Text;
using System.Xml.Serialization;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Represents a collection of HotSpots including: CircleHotSpot, RectangleHotSpot and PolygonHotSpot.
	/// </summary>
	public sealed class HotSpotCollection : StateManagedCollection 
	{
		/// <summary>
		/// The order of this array is the index that is saved in view state. CreateKnownType must
		/// use the same order: 0 is Circle, 1 is Rectangle and 2 is Polygon.
		/// </summary>
		private static readonly Type[] _knownTypes = new Type[] {typeof(CircleHotSpot), typeof(RectangleHotSpot), typeof(PolygonHotSpot)};

		#region [Constructors]

		/// <summary>
		/// Initializes a new instance of <see cref="HotSpotCollection"/>.
		/// </summary>
		public HotSpotCollection()
		{
		}

		#endregion

		#region [Methods: Protected]

		/// <summary>
		/// The index comes from saved view state. Reordering the known types would recreate the
		/// wrong hotspot kind on postback.
		/// </summary>
		protected override object CreateKnownType(int index) 
		{
			switch (index) 
			{
				case 0:
					return new CircleHotSpot();
				case 1:
					return new RectangleHotSpot();
				case 2:
					return new PolygonHotSpot();
				default:
					throw new ArgumentOutOfRangeException(ResourceStrings.GetString(-684612692));
			}
		}

		protected override Type[] GetKnownTypes() 
		{
			return _knownTypes;
		}

		/// <summary>
		/// Only HotSpot instances are accepted, and this check runs on every add and insert.
		/// </summary>
		protected override void OnValidate(object o) 
		{
			base.OnValidate(o);
			if (!(o is HotSpot)) 
			{
				throw new ArgumentException(ResourceStrings.GetString(-684613041));
			}
		}

		protected override void SetDirtyObject(object o) 
		{
			HotSpot hs = o as HotSpot;
			if (hs != null)
			{
				// The method is looked up on the immediate base type of the concrete hotspot and
				// invoked as a non-public instance method, so the class hierarchy of each hotspot
				// must keep that method on its direct base.
				Type bType = hs.GetType().BaseType;
				bType.InvokeMember(ResourceStrings.GetString(-684612999), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic, null, hs, new object[0]);
			}
		}

		#endregion

		#region Typed members

		/// <summary>
		/// Typed version of Collection.Add.
		/// </summary>
		/// <param name="spot">Hotspot object to add</param>
		/// <returns>Index where the spot was added</returns>
		public int Add(HotSpot spot) 
		{
			return ((IList)this).Add(spot);
		}

		/// <summary>
		/// Typed version of Collection.Insert.
		/// </summary>
		/// <param name="index">Index where to insert the spot object.</param>
		/// <param name="spot">Hotspot object to insert</param>
		public void Insert(int index, HotSpot spot) 
		{
			((IList)this).Insert(index, spot);
		}
		/// <summary>
		/// Typed version of Collection.Remove.
		/// </summary>
		/// <param name="spot">Hotspot object to remove</param>
		public void Remove(HotSpot spot) 
		{
			((IList)this).Remove(spot);
		}

		/// <summary>
		/// Removes the <see cref='HotSpot'/> from the collection at specified index.
		/// </summary>
		/// <param name="index">Index from where to remove the Hotspot object.</param>
		public void RemoveAt(int index) 
		{
			((IList)this).RemoveAt(index);
		}

		/// <summary>
		/// Gets the HotSpot located at the specified index.
		/// </summary>
		public HotSpot this[int index] 
		{
			get { return (HotSpot)((IList)this)[index]; }
		}

		#endregion
	}
}
