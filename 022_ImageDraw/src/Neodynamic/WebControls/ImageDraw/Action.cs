using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Xml;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Serves as a base class for the actions (effects) applied to an element or to the whole
	/// output image. Each action turns a bitmap into a new one, and saves and loads its settings
	/// to view state and XML.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class Action : IXmlHolder
	{
		/// <summary>
		/// Resolution the action scales its pixel settings by; the renderer sets it before
		/// applying the action.
		/// </summary>
		internal int Dpi = 96;

		/// <summary>
		/// Applies the action to the bitmap and returns the result.
		/// </summary>
		internal abstract Bitmap ApplyEffect(Bitmap bitmap);

		/// <summary>
		/// Returns a copy of the action with the same settings.
		/// </summary>
		public abstract Action Clone();

		internal abstract object SaveViewState();

		internal abstract void LoadViewState(object savedState);

		internal abstract XmlElement ToXml();

		internal abstract void FromXml(XmlNode node);

		XmlElement IXmlHolder.GetXml()
		{
			return ToXml();
		}

		void IXmlHolder.SetXml(XmlNode node)
		{
			FromXml(node);
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}

		/// <summary>
		/// Creates a new action of the type the name gives (the action's class name); an unknown
		/// name returns null.
		/// </summary>
		internal static Action CreateByName(string name)
		{
			Type t = typeof(Action).Assembly.GetType(typeof(Action).Namespace + "." + name, false);
			if (t == null || t.IsAbstract || !typeof(Action).IsAssignableFrom(t))
				return null;
			return (Action)Activator.CreateInstance(t);
		}

		// XML element (ET_) and attribute (AP_) names that Fade and Emboss write and read.
		internal const string ET_FADE = "Fade";
		internal const string ET_EMBOSS = "Emboss";
		internal const string AP_SHAPE = "Shape";
		internal const string AP_SHAPEFILL = "ShapeFill";
		internal const string AP_SIZING = "Sizing";
		internal const string AP_WIDTH = "Width";
		internal const string AP_HEIGHT = "Height";
		internal const string AP_PATHPOINTS = "PathPoints";
		internal const string AP_POLYGONSIDES = "PolygonSides";
		internal const string AP_STARPOINTS = "StarPoints";
		internal const string AP_STARINNERRADIUSPERCENTAGE = "StarInnerRadiusPercentage";
		internal const string AP_ROUNDNESS = "Roundness";
		internal const string AP_LOCATION = "Location";
		internal const string AP_X = "X";
		internal const string AP_Y = "Y";
		internal const string AP_LIGHTANGLE = "LightAngle";
		internal const string AP_LIGHTELEVATION = "LightElevation";
		internal const string AP_BUMPHEIGHT = "BumpHeight";
		internal const string AP_RELIEFTEXTURE = "ReliefTexture";

		/// <summary>
		/// XML element names of the actions that name them here.
		/// </summary>
		internal static class ActionTypes
		{
			internal const string FocalSoften = "FocalSoften";
			internal const string FocalTint = "FocalTint";
			internal const string GaussianBlur = "GaussianBlur";
			internal const string SkewAction = "Skew";
			internal const string SolarizeAction = "Solarize";
			internal const string StretchAction = "Stretch";
		}

		/// <summary>
		/// XML attribute names of the action settings that name them here.
		/// </summary>
		internal static class ActionProperties
		{
			internal const string Angle = "Angle";
			internal const string ConstrainProportions = "ConstrainProportions";
			internal const string Height = "Height";
			internal const string Width = "Width";
			internal const string SkewingOrientation = "Orientation";
			internal const string SkewingType = "Type";
		}
	}

	/// <summary>
	/// The actions of an element or of the whole output image, applied in order. Its view state
	/// holds each action's type name and state, so the list is rebuilt on postback.
	/// </summary>
	public class ActionCollection : IList
	{
		private ArrayList _actions = new ArrayList();
		private bool _isTracking;

		public Action this[int index]
		{
			get
			{
				return (Action)_actions[index];
			}
		}

		object IList.this[int index]
		{
			get
			{
				return _actions[index];
			}
			set
			{
				_actions[index] = (Action)value;
			}
		}

		public int Add(Action action)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			return _actions.Add(action);
		}

		public void Clear()
		{
			_actions.Clear();
		}

		public void Remove(Action action)
		{
			_actions.Remove(action);
		}

		public void RemoveAt(int index)
		{
			_actions.RemoveAt(index);
		}

		[Browsable(false)]
		public int Count
		{
			get
			{
				return _actions.Count;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _actions.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			_actions.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return false; } }

		object ICollection.SyncRoot { get { return this; } }

		bool IList.IsFixedSize { get { return false; } }

		bool IList.IsReadOnly { get { return false; } }

		int IList.Add(object value)
		{
			return Add((Action)value);
		}

		bool IList.Contains(object value)
		{
			return _actions.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return _actions.IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			_actions.Insert(index, (Action)value);
		}

		void IList.Remove(object value)
		{
			_actions.Remove(value);
		}

		internal void EnableTracking()
		{
			_isTracking = true;
		}

		internal bool IsTracking()
		{
			return _isTracking;
		}

		/// <summary>
		/// Returns the type names and states of the actions, or null when there are none.
		/// </summary>
		internal object SaveViewState()
		{
			if (this.Count == 0)
				return null;

			string[] types = new string[this.Count];
			object[] states = new object[this.Count];
			for (int i = 0; i < this.Count; i++)
			{
				types[i] = this[i].GetType().Name;
				states[i] = this[i].SaveViewState();
			}
			return new Pair(types, states);
		}

		/// <summary>
		/// Actions already in the list load their state in place; the others are created from
		/// their saved type names and added.
		/// </summary>
		internal void LoadViewState(object savedState)
		{
			Pair p = savedState as Pair;
			if (p == null)
				return;

			string[] types = (string[])p.First;
			object[] states = (object[])p.Second;
			for (int i = 0; i < types.Length; i++)
			{
				if (i < this.Count && this[i].GetType().Name == types[i])
				{
					this[i].LoadViewState(states[i]);
				}
				else
				{
					Action a = Action.CreateByName(types[i]);
					if (a == null)
						continue;
					a.LoadViewState(states[i]);
					if (i < this.Count)
						_actions[i] = a;
					else
						this.Add(a);
				}
			}
		}
	}
}
