/*
 * Declares the routed commands a ThermalLabelEditor answers to and, in the static constructor,
 * registers one class-level CommandBinding per command on the ThermalLabelEditor type, so every
 * editor instance handles them without bindings of its own. Each Executed handler casts the sender
 * to ThermalLabelEditor and calls the editor method of the same purpose, first checking the
 * parameter for the commands that take one. Each CanExecute handler enables its command from
 * editor state: CanUndo, CanRedo, CanCut, CanCopy or CanPaste for the edit commands and a non-null
 * LabelDocument for the rest; Load has no CanExecute handler.
 */
using System;
using System.Windows.Input;
using System.Windows;

using Neodynamic.SDK.Printing;
using Neodynamic.Windows.ThermalLabelEditor;


namespace Neodynamic.Windows.WPF.ThermalLabelEditor
{
    /// <summary>
    /// Each command is one static RoutedCommand shared by all editors, and bindings match on that
    /// instance, so UI elements must use these properties rather than construct their own
    /// RoutedCommand objects. No input gestures are attached to any of them here.
    /// </summary>
    public static class EditorCommands
    {
		/// <summary>
		/// Static field initializers run before the static constructor body, which is why the
		/// constructor can read the public properties and get non-null commands to bind.
		/// </summary>
		static RoutedCommand _lockSelectedItems = new RoutedCommand();
        public static RoutedCommand LockSelectedItems { get { return _lockSelectedItems; } }

        /// <summary>
        /// Unlock is paired with Lock; both take no parameter and are enabled whenever a document
        /// is loaded.
        /// </summary>
        static RoutedCommand _unlockSelectedItems = new RoutedCommand();
        public static RoutedCommand UnlockSelectedItems { get { return _unlockSelectedItems; } }


        /// <summary>
        /// The four z-order commands (BringForward, BringToFront, SendBackward, SendToBack) take no
        /// parameter and are all gated only by a loaded document, not by a selection.
        /// </summary>
        static RoutedCommand _bringForward = new RoutedCommand();
        public static RoutedCommand BringForward { get { return _bringForward; } }

        static RoutedCommand _bringToFront = new RoutedCommand();
        public static RoutedCommand BringToFront { get { return _bringToFront; } }

        /// <summary>
        /// Undo and Redo are not gated by the document but by the editor's CanUndo and CanRedo
        /// flags.
        /// </summary>
        static RoutedCommand _undo = new RoutedCommand();
        public static RoutedCommand Undo { get { return _undo; } }

        static RoutedCommand _redo = new RoutedCommand();
        public static RoutedCommand Redo { get { return _redo; } }

        /// <summary>
        /// Cut, Copy and Paste are gated by the editor's own CanCut, CanCopy and CanPaste
        /// properties rather than by document presence.
        /// </summary>
        static RoutedCommand _cut = new RoutedCommand();
        public static RoutedCommand Cut { get { return _cut; } }

        static RoutedCommand _copy = new RoutedCommand();
        public static RoutedCommand Copy { get { return _copy; } }

        static RoutedCommand _paste = new RoutedCommand();
        public static RoutedCommand Paste { get { return _paste; } }




        /// <summary>
        /// DeleteAll and DeleteSelectedItems are enabled whenever a document is loaded, whether or
        /// not it has items or a selection; those cases are left to the editor methods.
        /// </summary>
        static RoutedCommand _deleteAll = new RoutedCommand();
        public static RoutedCommand DeleteAll { get { return _deleteAll; } }

        static RoutedCommand _deleteSelectedItems = new RoutedCommand();
        public static RoutedCommand DeleteSelectedItems { get { return _deleteSelectedItems ; } }



        /// <summary>
        /// SelectAll takes no parameter and needs only a loaded document.
        /// </summary>
        static RoutedCommand _selectAll = new RoutedCommand();
        public static RoutedCommand SelectAll { get { return _selectAll; } }



        static RoutedCommand _sendBackward = new RoutedCommand();
        public static RoutedCommand SendBackward { get { return _sendBackward; } }

        static RoutedCommand _sendToBack = new RoutedCommand();
        public static RoutedCommand SendToBack { get { return _sendToBack; } }



        /// <summary>
        /// Takes no parameter; its handler just asks the editor to run
        /// UpdateSelectionItemsProperties.
        /// </summary>
        static RoutedCommand _updateSelectionItemsProperties = new RoutedCommand();
        public static RoutedCommand UpdateSelectionItemsProperties { get { return _updateSelectionItemsProperties; } }



        /// <summary>
        /// Save and SaveAsJson require a parameter that is either a string path or a Stream;
        /// anything else makes their handlers throw.
        /// </summary>
        static RoutedCommand _save= new RoutedCommand();
        public static RoutedCommand Save { get { return _save; } }

        static RoutedCommand _saveAsJson = new RoutedCommand();
        public static RoutedCommand SaveAsJson { get { return _saveAsJson; } }



        /// <summary>
        /// RotateView requires a Rotate value as its parameter.
        /// </summary>
        static RoutedCommand _rotateView = new RoutedCommand();
        public static RoutedCommand RotateView { get { return _rotateView; } }

        /// <summary>
        /// The field is named after LoadThermalLabel but backs the public Load property; its
        /// binding accepts either a ThermalLabel or a template path string.
        /// </summary>
        static RoutedCommand _loadThermalLabel = new RoutedCommand();
        public static RoutedCommand Load { get { return _loadThermalLabel; } }

        /// <summary>
        /// Backs UpdateLabelDocument, whose binding requires a LabelDocument parameter.
        /// </summary>
        static RoutedCommand _updateDocument = new RoutedCommand();
        public static RoutedCommand UpdateLabelDocument { get { return _updateDocument; } }


        /// <summary>
        /// SelectItemByName takes a single string, while SelectItemsByNames below takes a string
        /// array.
        /// </summary>
        static RoutedCommand _selectItemByName = new RoutedCommand();
        public static RoutedCommand SelectItemByName { get { return _selectItemByName; } }

        static RoutedCommand _selectItemsByNames = new RoutedCommand();
        public static RoutedCommand SelectItemsByNames { get { return _selectItemsByNames; } }

        /// <summary>
        /// Group and Ungroup take no parameter and need only a loaded document.
        /// </summary>
        static RoutedCommand _group = new RoutedCommand();
        public static RoutedCommand Group { get { return _group; } }

        static RoutedCommand _ungroup = new RoutedCommand();
        public static RoutedCommand Ungroup { get { return _ungroup; } }


       
		/// <summary>
		/// Runs once, before the first access to any member of EditorCommands, so the class
		/// bindings exist only after some code has touched this class. Every block repeats one
		/// pattern: create a binding for one command, attach Executed and CanExecute handlers, then
		/// register it against typeof(ThermalLabelEditor) so WPF consults it for editor instances
		/// when the command is routed to them.
		/// </summary>
		static EditorCommands()
        {
            //LockSelectedItems
            CommandBinding _cmdBinding;

            _cmdBinding = new CommandBinding(EditorCommands.LockSelectedItems);
            // In these lambdas x is the sender and y the event arguments; the sender is the
            // element the binding was found on.
            _cmdBinding.Executed += (x, y) =>
            {
                // The as cast yields null when the sender is not a ThermalLabelEditor, and then
                // the editor call is simply skipped.
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    designer.LockSelectedItems();
                }

                // Handled is set even when the sender was not an editor, which stops the Executed
                // event from routing further.
                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Enabled as soon as a document is loaded; whether anything is selected is not
                    // checked here.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                // Marking the query handled stops WPF from routing the CanExecute question on to
                // other bindings once this answer is set.
                y.Handled = true;

            };

            // The class-level registration is what ties this binding to every ThermalLabelEditor;
            // without it the editor would not respond to the command.
            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);




            //UnlockSelectedItems
            _cmdBinding = new CommandBinding(EditorCommands.UnlockSelectedItems);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Same shape as the Lock binding above, calling UnlockSelectedItems instead.
                    designer.UnlockSelectedItems();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);




            //BringForward
            _cmdBinding = new CommandBinding(EditorCommands.BringForward);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Moves the selection one step forward in z-order via the editor; no parameter
                    // is read.
                    designer.BringForward();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);

            //BringToFront
            _cmdBinding = new CommandBinding(EditorCommands.BringToFront);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Moves the selection to the front via the editor.
                    designer.BringToFront();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);





            //Undo
            _cmdBinding = new CommandBinding(EditorCommands.Undo);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Reached only through routing to an editor; the command source normally shows
                    // Undo disabled whenever CanUndo was false at the last requery.
                    designer.Undo();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Undo availability mirrors the editor's CanUndo flag at the moment WPF
                    // requeries commands, not the mere presence of a document.
                    y.CanExecute = designer.CanUndo;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            //Redo
            _cmdBinding = new CommandBinding(EditorCommands.Redo);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    designer.Redo();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Redo availability likewise mirrors CanRedo.
                    y.CanExecute = designer.CanRedo;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);






            //Cut
            _cmdBinding = new CommandBinding(EditorCommands.Cut);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    designer.Cut();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Cut is enabled exactly when the editor's CanCut is true.
                    y.CanExecute = designer.CanCut;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            //Copy
            _cmdBinding = new CommandBinding(EditorCommands.Copy);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    designer.Copy();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Copy is enabled exactly when the editor's CanCopy is true.
                    y.CanExecute = designer.CanCopy;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            //Paste
            _cmdBinding = new CommandBinding(EditorCommands.Paste);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    designer.Paste();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Paste is enabled exactly when the editor's CanPaste is true.
                    y.CanExecute = designer.CanPaste;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);





            //DeleteAll
            _cmdBinding = new CommandBinding(EditorCommands.DeleteAll);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;
                
                if (designer != null)
                {
                    // Clears the document through the editor; the command carries no parameter.
                    designer.DeleteAll();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);




            //DeleteSelectedItems
            _cmdBinding = new CommandBinding(EditorCommands.DeleteSelectedItems);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Removes only the current selection through the editor.
                    designer.DeleteSelectedItems();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);




            //SelectAll
            _cmdBinding = new CommandBinding(EditorCommands.SelectAll);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Selects every item through the editor.
                    designer.SelectAll();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);





            //SendBackward
            _cmdBinding = new CommandBinding(EditorCommands.SendBackward);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Moves the selection one step back in z-order.
                    designer.SendBackward();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            //SendToBack
            _cmdBinding = new CommandBinding(EditorCommands.SendToBack);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Moves the selection to the back.
                    designer.SendToBack();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);





            //UpdateSelectionItemsProperties
            _cmdBinding = new CommandBinding(EditorCommands.UpdateSelectionItemsProperties);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Pushes the selection's properties through the editor's
                    // UpdateSelectionItemsProperties; no parameter is read.
                    designer.UpdateSelectionItemsProperties();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);







            //Save
            _cmdBinding = new CommandBinding(EditorCommands.Save);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // The parameter chooses the overload: a string such as "label.xml" goes to
                    // Save(string, false), and a MemoryStream or any other Stream goes to
                    // Save(Stream, false); both paths pass false as the second argument.
                    if (y.Parameter != null)
                    {
                        if (y.Parameter is string)
                        {
                            designer.Save((string)y.Parameter, false); 
                            // Handled is set only on the two success paths, and the return skips
                            // the throw that follows.
                            y.Handled = true;
                            return;
                        }
                        else if (y.Parameter is System.IO.Stream)
                        {
                            designer.Save((System.IO.Stream)y.Parameter, false);
                            y.Handled = true;
                            return;
                        }
                    }
                    
                    // Reached for a null parameter or one of any other type, for example an int;
                    // the ArgumentException propagates to whoever executed the command. When the
                    // sender is not an editor, the handler falls through without throwing and
                    // leaves Handled false.
                    throw new ArgumentException("Parameter is invalid. It must be a String specifying a path+filename or a Stream");
                    
                }

               
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Save is enabled whenever a document is loaded, independent of the parameter;
                    // a wrong parameter surfaces only when the command runs.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            


            //Save as Json
            _cmdBinding = new CommandBinding(EditorCommands.SaveAsJson);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Same dispatch as Save: a string path goes to SaveAsJson(string, false), a
                    // Stream to SaveAsJson(Stream, false).
                    if (y.Parameter != null)
                    {
                        if (y.Parameter is string)
                        {
                            designer.SaveAsJson((string)y.Parameter, false);
                            y.Handled = true;
                            return;
                        }
                        else if (y.Parameter is System.IO.Stream)
                        {
                            designer.SaveAsJson((System.IO.Stream)y.Parameter, false);
                            y.Handled = true;
                            return;
                        }
                    }

                    // Any other parameter, null included, throws here; a non-editor sender falls
                    // through without throwing.
                    throw new ArgumentException("Parameter is invalid. It must be a String specifying a path+filename or a Stream");

                }


            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // SaveAsJson is enabled under the same rule as Save.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);






            //RotateView
            _cmdBinding = new CommandBinding(EditorCommands.RotateView);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Only a Rotate parameter is accepted and cast before being passed on; the
                    // null check is folded into the is test.
                    if (y.Parameter != null && y.Parameter is Rotate)
                    {
                        designer.RotateView((Rotate)y.Parameter);
                        y.Handled = true;
                        return;
                    }

                    // A null or wrongly typed parameter throws instead of being ignored, so
                    // callers must always supply a Rotate value.
                    throw new ArgumentException("Parameter is invalid. It must be a Rotate type");
                }

            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // RotateView is enabled only once a document is loaded.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);



            //LoadThermalLabel
            _cmdBinding = new CommandBinding(EditorCommands.Load);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    if (y.Parameter != null)
                    {
                        // A string is handed to ThermalLabel.CreateFromXmlTemplate first, so any
                        // failure in building the ThermalLabel surfaces from that call before
                        // LoadThermalLabel runs.
                        if (y.Parameter is string)
                        {
                            designer.LoadThermalLabel(ThermalLabel.CreateFromXmlTemplate((string)y.Parameter));
                            y.Handled = true;
                            return;
                        }
                        else if (y.Parameter is ThermalLabel)
                        {
                            // An existing ThermalLabel object is passed to the editor as is.
                            designer.LoadThermalLabel((ThermalLabel)y.Parameter);
                            y.Handled = true;
                            return;
                        }
                    }

                    // Any other parameter, null included, throws; for example, passing a
                    // LabelDocument here is rejected.
                    throw new ArgumentException("Parameter is invalid. It must be a ThermalLabel or a String specifying an existing XML Template file");

                }


            };

            // No CanExecute handler is attached to Load, so WPF's CommandBinding reports it as
            // executable whenever an Executed handler exists. That lets Load be used before any
            // document is loaded, which the LabelDocument checks on the other commands would not
            // allow.
            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);






            //UpdateLabelDocument
            _cmdBinding = new CommandBinding(EditorCommands.UpdateLabelDocument);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Requires a LabelDocument; null or any other type falls through to the throw
                    // below.
                    if (y.Parameter != null && y.Parameter is LabelDocument)
                    {
                        LabelDocument ld = (LabelDocument)y.Parameter;
                        // The cast document is passed to the editor's UpdateLabelDocument, and
                        // Handled is set only after that call returns.
                        designer.UpdateLabelDocument(ld);
                        y.Handled = true;
                        return;
                    }
                    
                    // An ArgumentException here propagates to the caller of the command, as for
                    // the other parameter checks.
                    throw new ArgumentException("Parameter is invalid. It must be a LabelDocument");
                    
                }


            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Command sources see UpdateLabelDocument disabled until a document already
                    // exists, unlike Load.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);




            //SelectItemByName
            _cmdBinding = new CommandBinding(EditorCommands.SelectItemByName);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Only a string passes; for example "Barcode1" reaches SelectItemByName, while
                    // null or a string array throws.
                    if (y.Parameter != null && y.Parameter is string)
                    {
                        designer.SelectItemByName((string)y.Parameter);
                        y.Handled = true;
                        return;
                    }

                    // A non-string parameter throws rather than clearing or keeping the selection.
                    throw new ArgumentException("Parameter is invalid. It must be a String");

                }


            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Selecting by name is enabled only while a document is loaded.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);

            //SelectItemsByNames
            _cmdBinding = new CommandBinding(EditorCommands.SelectItemsByNames);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Only an actual string[] passes: new[] { "a", "b" } works, while a
                    // List<string> or a single string throws below.
                    if (y.Parameter != null && y.Parameter is string[])
                    {
                        designer.SelectItemsByNames((string[])y.Parameter);
                        y.Handled = true;
                        return;
                    }

                    // The handler throws for every parameter that is not a string array, null
                    // included.
                    throw new ArgumentException("Parameter is invalid. It must be a String Array");

                }


            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Selecting by several names is enabled under the same document rule.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


            //Group
            _cmdBinding = new CommandBinding(EditorCommands.Group);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Groups the current selection through the editor; no parameter is read.
                    designer.Group();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Group is enabled whenever a document is loaded; whether a grouping is
                    // possible is not checked here.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);



            //Ungroup
            _cmdBinding = new CommandBinding(EditorCommands.Ungroup);
            _cmdBinding.Executed += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Ungroups through the editor; no parameter is read.
                    designer.Ungroup();
                }

                y.Handled = true;
            };

            _cmdBinding.CanExecute += (x, y) =>
            {
                var designer = x as ThermalLabelEditor;

                if (designer != null)
                {
                    // Ungroup is enabled under the same document rule as Group.
                    y.CanExecute = designer.LabelDocument != null;
                }
                else
                {
                    y.CanExecute = false;
                }

                y.Handled = true;

            };

            // This is the final registration; a command added to the class above needs its own
            // block here or no editor will respond to it.
            CommandManager.RegisterClassCommandBinding(typeof(ThermalLabelEditor), _cmdBinding);


        }

        
    }


        

        
}
