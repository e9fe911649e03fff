/*
 * Keeps an ordered list of Element objects for a web control, and saves and restores them through
 * ASP.NET view state. The typed members do the work, and the explicit IList members check that
 * each argument is a non-null Element before they forward to them. After tracking starts, Clear,
 * Insert and RemoveAt set a flag that makes SaveTrackedState write the whole list (count, type
 * names and states). Without that flag it writes per-index entries, which LoadTrackedState applies
 * to existing elements or appends as new ones. ElementFactory turns each element into a type name
 * on save and back into a new Element on load.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.ComponentModel;

using System.Drawing.Design;
using System.Security.Permissions;

namespace Neodynamic.WebControls.ImageDraw {
    public class ElementCollection : ICollection, IList, IStateManager {
        /// <summary>
        /// Backing list for every member; LoadTrackedState swaps in a new list when it restores a
        /// full save.
        /// </summary>
        private ArrayList _elements;
        /// <summary>
        /// Set by BeginTracking. Once it is true, Add starts tracking on each new element, and
        /// Clear, Insert and RemoveAt set _marked.
        /// </summary>
        private bool _isTracking;
        /// <summary>
        /// True once the list's shape changed while tracking, or after a full restore. It decides
        /// which of the two save formats SaveTrackedState writes.
        /// </summary>
        private bool _marked;

        public ElementCollection() {
            _elements = new ArrayList();
            _isTracking = false;
            _marked = false;
        }
        
        /// <summary>
        /// Casts the stored item to Element; an index outside 0..Count-1 throws from the ArrayList.
        /// </summary>
        public Element this[int index] {
            get {
                if ( _elements != null ) {
                    return (Element)_elements[index];
                }
                return null;
            }
        }
        object IList.this[int index] {
            get {
                return _elements[index];
            }
            set {
                _elements[index] = (Element)value;
            }
        }

        /// <summary>
        /// Linear scan that returns the first element whose Name equals name, or null when none
        /// matches.
        /// </summary>
        public Element this[string name] {
            get {
                if ( _elements != null ) {
                    Element item = null;
                    for ( int i = 0; i < _elements.Count; i++ ) {
                        item = _elements[i] as Element;
                        if ( item.Name == name )
                            return item;
                    }
                }
                return null;
            }
    }

        /// <summary>
        /// Returns the new element's index, which equals Count before the add: with three elements
        /// the new one gets 3. Add does not set _marked, so an appended element shows up in a delta
        /// save under a new index and is recreated on load by the index &gt;= Count branch.
        /// </summary>
        public int Add ( Element element ) {
            if ( element == null )
                throw new ArgumentNullException("element");
            
            _elements.Add(element);
            // Starting the element's own tracking here makes its later changes appear in its
            // SaveViewState.
            if ( _isTracking ) {
                element.TrackState();
            }
            return _elements.Count - 1;
        }

        public void Clear () {
            _elements.Clear();
            // Removed elements cannot be expressed as per-index entries, so the next save must use
            // the full form.
            if ( _isTracking ) {
                _marked = true;
            }
        }

        public bool Contains( Element element ) {
            // A null argument returns false here, while IndexOf and Remove throw for it.
            if ( element == null )
                return false;
            
            return _elements.Contains(element);
        }

        public int IndexOf( Element element ) {
            if ( element == null )
                throw new ArgumentNullException("element");
          
            return  _elements.IndexOf(element);
        }

        public void Insert( int index, Element element ) {
            if ( element == null )
                throw new ArgumentNullException("element");
            
            _elements.Insert(index, element);
            // Inserting shifts every later index, so per-index entries would no longer line up
            // with the elements they came from; the flag forces a full save.
            if ( _isTracking ) {
                _marked = true;
            }
        }

        public void RemoveAt( int index) {
            _elements.RemoveAt(index);
            
            if ( _isTracking ) {
                _marked = true;
            }
        }

        public void Remove( Element element ) {
            if ( element == null )
                throw new ArgumentNullException("element");
            
            // Does nothing when the element is absent. The lookup uses ArrayList.IndexOf, which
            // matches by Equals.
            int index = IndexOf(element);

            if ( index >= 0 )
                RemoveAt(index);
        }

        public IEnumerator GetEnumerator () {
            return _elements.GetEnumerator();
        }
      
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Count {
            get {
                return _elements.Count;
            }
        }
       
        public void CopyTo (Array array, int index) {
            _elements.CopyTo(array, index);
        }
      
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSynchronized {
            get {
                return false;
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SyncRoot {
            get {
                return this;
            }
        }
        
        bool IList.IsFixedSize {
            get {
                return false;
            }
        }

        bool IList.IsReadOnly {
            get {
                return false;
            }
        }

        int IList.Add (object element) {
            if ( element == null )
                throw new ArgumentNullException ("element");

            // Only Element instances are accepted through the untyped IList surface; other types
            // get ArgumentException.
            if ( ! (element is Element) )
                throw new ArgumentException ("element is invalid type");
            
            return this.Add((Element)element);
        }
        
        void IList.Clear () {
            Clear();
        }

        bool IList.Contains( object element ) {
            // A non-Element becomes null through 'as', so this returns false instead of throwing.
            return Contains(element as Element);
        }

        int IList.IndexOf( object element ) {
            if ( element == null )
                throw new ArgumentNullException("element");

            if ( ! (element is Element) )
                throw new ArgumentException ("element is invalid type");
            
            return IndexOf((Element)element);
        }

        void IList.Insert (int index , object element ){
            if ( element == null )
                throw new ArgumentNullException ("element");

            if ( ! (element is Element) )
                throw new ArgumentException ("element is invalid type");
            
            Insert(index, (Element)element);
        }

        void IList.Remove(object element) {
            if ( element == null )
                throw new ArgumentNullException("element");

            if ( ! (element is Element) )
                throw new ArgumentException ("element is invalid type");
            
            Remove((Element)element);
        }

        void IList.RemoveAt(int index) {
            RemoveAt(index);
        }

        // support State Management: use [IStateManager] //
        // as the interface to state management //

        bool IStateManager.IsTrackingViewState {
            get {
                return _isTracking;
            }
        }

        void IStateManager.TrackViewState() {
            BeginTracking();
        }

        object IStateManager.SaveViewState() {
            return SaveTrackedState();
        }

        void IStateManager.LoadViewState(object state) {
            LoadTrackedState(state);
        }
        
        /// <summary>
        /// Turns on tracking for the collection and for each element already in it; elements added
        /// later are started by Add.
        /// </summary>
        internal void BeginTracking () {
            _isTracking = true;
            for ( int i =0; i < this.Count; i++ ) {
                this[i].TrackState();
            }
        }

        /// <summary>
        /// Writes one of two Triplet shapes, told apart on load by whether First is an ArrayList.
        /// </summary>
        internal object SaveTrackedState () {
            int i,count = this.Count;
            object o;
            ArrayList savedIndexes;
            ArrayList savedTypes;
            ArrayList savedStates;
            
            if ( _marked ) {
                // Full form: Triplet(count, type names, states), with both arrays indexed by
                // position.
                object[] savedTypesArray = new object[count];
                object[] savedStatesArray = new object[count];
                for ( i = 0; i < count; i++ ) {
                    savedTypesArray[i] = ElementFactory.GetElementName(this[i]);
                    savedStatesArray[i] = this[i].SaveViewState();
                }
                return new Triplet(count, savedTypesArray, savedStatesArray);
            }
            else {
                // Delta form: parallel lists of type names, indexes and states.
                savedIndexes = new ArrayList();
                savedTypes = new ArrayList();
                savedStates = new ArrayList();
                for ( i = 0; i < count; i++ ) {
                    o = this[i].SaveViewState();
                    
                    if ( o is ArrayList ) {
                        ArrayList state = o as ArrayList;
                            savedTypes.Add(ElementFactory.GetElementName(this[i]));
                            savedIndexes.Add(i);
                            // An element whose state is an empty ArrayList is stored with a null
                            // state, but its index and type are still recorded.
                            if ( state.Count == 0 )
                                o = null;
                            savedStates.Add(o);
                    }
                    else {
                        savedTypes.Add(ElementFactory.GetElementName(this[i]));
                        savedIndexes.Add(i);
                        savedStates.Add(o);
                    }
                }

                // Each element adds an index, so null comes back only for an empty collection.
                if ( savedIndexes.Count > 0 )
                    return new Triplet(savedTypes, savedIndexes, savedStates);
                else
                    return null;           
            }
        }

        internal void LoadTrackedState ( object state ) {
            int i;
            
            // Anything that is not a Triplet, including null, leaves the collection unchanged.
            if ( state != null && state is Triplet ) {
                Triplet stateTriplet = state as Triplet;
                if ( stateTriplet.First is ArrayList ) {
                    ArrayList savedTypes = (ArrayList)stateTriplet.First;
                    ArrayList savedIndexes = (ArrayList)stateTriplet.Second;
                    ArrayList savedStates = (ArrayList)stateTriplet.Third;
                    for ( i = 0; i < savedIndexes.Count; i++ ) {
                        int index = (int)savedIndexes[i];
                        // Example: with two elements and saved indexes 0, 1 and 2, elements 0 and
                        // 1 load their states, and a new element of the saved type is created for
                        // index 2 and appended.
                        if ( index < this.Count ) {
                            this[index].LoadViewState(savedStates[i]);
                        }
                        else {
                            Element element = ElementFactory.CreateElement((string)savedTypes[i]);
                            element.LoadViewState(savedStates[i]);
                            this.Add(element); 
                        }
                    }
                }
                else {
                    // Full form: the list is replaced, with its capacity taken from the saved
                    // count. _marked stays true, so the next save again writes the full form.
                    _elements = new ArrayList((int)stateTriplet.First);
                    _marked = true;
                    object[] savedTypes = (object[])stateTriplet.Second;
                    object[] savedStates = (object[])stateTriplet.Third;
                    for ( i = 0; i < savedTypes.Length; i++ ) {
                        Element element = ElementFactory.CreateElement((string)savedTypes[i]);
                        element.LoadViewState(savedStates[i]);
                        this.Add(element); 
                    }
                }
            }
        }
    }//class
}//ns
