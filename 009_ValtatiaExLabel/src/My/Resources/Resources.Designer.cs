namespace Valtatia.ExLabel.My.Resources {
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valtatia.ExLabel.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap _1835 {
            get {
                object obj = ResourceManager.GetObject("_1835", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_first_filled32 {
            get {
                object obj = ResourceManager.GetObject("action_goto_first_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_first_filled64 {
            get {
                object obj = ResourceManager.GetObject("action_goto_first_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_last_filled32 {
            get {
                object obj = ResourceManager.GetObject("action_goto_last_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_last_filled64 {
            get {
                object obj = ResourceManager.GetObject("action_goto_last_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_next_filled32 {
            get {
                object obj = ResourceManager.GetObject("action_goto_next_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_next_filled64 {
            get {
                object obj = ResourceManager.GetObject("action_goto_next_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_previous_filled32 {
            get {
                object obj = ResourceManager.GetObject("action_goto_previous_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_goto_previous_filled64 {
            get {
                object obj = ResourceManager.GetObject("action_goto_previous_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_bottom {
            get {
                object obj = ResourceManager.GetObject("align_bottom", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_bottom32 {
            get {
                object obj = ResourceManager.GetObject("align-bottom32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_center {
            get {
                object obj = ResourceManager.GetObject("align_center", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_center_vertical {
            get {
                object obj = ResourceManager.GetObject("align_center_vertical", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_center_vertical32 {
            get {
                object obj = ResourceManager.GetObject("align-center-vertical32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_center32 {
            get {
                object obj = ResourceManager.GetObject("align-center32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_left {
            get {
                object obj = ResourceManager.GetObject("align_left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_left32 {
            get {
                object obj = ResourceManager.GetObject("align-left32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_right {
            get {
                object obj = ResourceManager.GetObject("align_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_right32 {
            get {
                object obj = ResourceManager.GetObject("align-right32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_top {
            get {
                object obj = ResourceManager.GetObject("align_top", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap align_top32 {
            get {
                object obj = ResourceManager.GetObject("align-top32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap barcode16 {
            get {
                object obj = ResourceManager.GetObject("barcode16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap barcode32 {
            get {
                object obj = ResourceManager.GetObject("barcode32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap button_cancel32 {
            get {
                object obj = ResourceManager.GetObject("button_cancel32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap button_cancel64 {
            get {
                object obj = ResourceManager.GetObject("button_cancel64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap cell_size_height_filled {
            get {
                object obj = ResourceManager.GetObject("cell_size_height_filled", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap cell_size_height_filled32 {
            get {
                object obj = ResourceManager.GetObject("cell-size-height-filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap cell_size_width_filled {
            get {
                object obj = ResourceManager.GetObject("cell_size_width_filled", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap cell_size_width_filled32 {
            get {
                object obj = ResourceManager.GetObject("cell-size-width-filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_black_white16 {
            get {
                object obj = ResourceManager.GetObject("character-black-white16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_black_white32 {
            get {
                object obj = ResourceManager.GetObject("character-black-white32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_bold_small16 {
            get {
                object obj = ResourceManager.GetObject("character-bold-small16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_bold_small32 {
            get {
                object obj = ResourceManager.GetObject("character_bold_small32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_italic_small16 {
            get {
                object obj = ResourceManager.GetObject("character-italic-small16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_italic_small32 {
            get {
                object obj = ResourceManager.GetObject("character_italic_small32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_underline_small16 {
            get {
                object obj = ResourceManager.GetObject("character-underline-small16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap character_underline_small32 {
            get {
                object obj = ResourceManager.GetObject("character_underline_small32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_copy_text16 {
            get {
                object obj = ResourceManager.GetObject("clipboard_copy_text16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_copy_text32 {
            get {
                object obj = ResourceManager.GetObject("clipboard_copy_text32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_cut16 {
            get {
                object obj = ResourceManager.GetObject("clipboard_cut16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_cut32 {
            get {
                object obj = ResourceManager.GetObject("clipboard_cut32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_paste16 {
            get {
                object obj = ResourceManager.GetObject("clipboard_paste16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_paste161 {
            get {
                object obj = ResourceManager.GetObject("clipboard_paste161", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_paste32 {
            get {
                object obj = ResourceManager.GetObject("clipboard_paste32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap clipboard_paste64 {
            get {
                object obj = ResourceManager.GetObject("clipboard_paste64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Clock16 {
            get {
                object obj = ResourceManager.GetObject("Clock16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Clock32 {
            get {
                object obj = ResourceManager.GetObject("Clock32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Clock64 {
            get {
                object obj = ResourceManager.GetObject("Clock64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap com_addins32 {
            get {
                object obj = ResourceManager.GetObject("com_addins32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap command_redo_1_16 {
            get {
                object obj = ResourceManager.GetObject("command-redo-1_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap command_redo_1_32 {
            get {
                object obj = ResourceManager.GetObject("command_redo_1_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap command_undo_1_16 {
            get {
                object obj = ResourceManager.GetObject("command-undo-1_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap command_undo_1_32 {
            get {
                object obj = ResourceManager.GetObject("command_undo_1_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy16 {
            get {
                object obj = ResourceManager.GetObject("Copy16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy24 {
            get {
                object obj = ResourceManager.GetObject("Copy24", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy32 {
            get {
                object obj = ResourceManager.GetObject("Copy32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy64 {
            get {
                object obj = ResourceManager.GetObject("Copy64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap database_filled16 {
            get {
                object obj = ResourceManager.GetObject("database_filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap database_filled32 {
            get {
                object obj = ResourceManager.GetObject("database_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap database_filled64 {
            get {
                object obj = ResourceManager.GetObject("database_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Database64 {
            get {
                object obj = ResourceManager.GetObject("Database64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap design32 {
            get {
                object obj = ResourceManager.GetObject("design32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_template16 {
            get {
                object obj = ResourceManager.GetObject("document-template16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_template32 {
            get {
                object obj = ResourceManager.GetObject("document-template32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_text_gear_filled_16px {
            get {
                object obj = ResourceManager.GetObject("document-text-gear-filled@16px", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_text_gear_filled_32px {
            get {
                object obj = ResourceManager.GetObject("document-text-gear-filled@32px", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document16 {
            get {
                object obj = ResourceManager.GetObject("document16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap document32 {
            get {
                object obj = ResourceManager.GetObject("document32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Edit64 {
            get {
                object obj = ResourceManager.GetObject("Edit64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap effects16 {
            get {
                object obj = ResourceManager.GetObject("effects16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap effects32 {
            get {
                object obj = ResourceManager.GetObject("effects32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap filter16 {
            get {
                object obj = ResourceManager.GetObject("filter16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap filter32 {
            get {
                object obj = ResourceManager.GetObject("filter32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap form16 {
            get {
                object obj = ResourceManager.GetObject("form16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap form32 {
            get {
                object obj = ResourceManager.GetObject("form32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FormatFontColor64 {
            get {
                object obj = ResourceManager.GetObject("FormatFontColor64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fullscreen_2_16 {
            get {
                object obj = ResourceManager.GetObject("fullscreen-2-16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fullscreen_2_32 {
            get {
                object obj = ResourceManager.GetObject("fullscreen-2-32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fullscreen_3_32 {
            get {
                object obj = ResourceManager.GetObject("fullscreen-3-32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap fullscreen_window_filled {
            get {
                object obj = ResourceManager.GetObject("fullscreen_window_filled", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon {
            get {
                object obj = ResourceManager.GetObject("icon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_16 {
            get {
                object obj = ResourceManager.GetObject("icon_16", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_24 {
            get {
                object obj = ResourceManager.GetObject("icon_24", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_32 {
            get {
                object obj = ResourceManager.GetObject("icon_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_64 {
            get {
                object obj = ResourceManager.GetObject("icon_64", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_no_bg_16 {
            get {
                object obj = ResourceManager.GetObject("icon_no_bg_16", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_no_bg_24 {
            get {
                object obj = ResourceManager.GetObject("icon_no_bg_24", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_no_bg_32 {
            get {
                object obj = ResourceManager.GetObject("icon_no_bg_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon_no_bg_64 {
            get {
                object obj = ResourceManager.GetObject("icon_no_bg_64", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon1 {
            get {
                object obj = ResourceManager.GetObject("icon1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap label_barcode16 {
            get {
                object obj = ResourceManager.GetObject("label-barcode16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap label_barcode32 {
            get {
                object obj = ResourceManager.GetObject("label-barcode32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Logo {
            get {
                object obj = ResourceManager.GetObject("Logo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap logo_no_bg_128 {
            get {
                object obj = ResourceManager.GetObject("logo_no_bg_128", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap logo_no_bg_32 {
            get {
                object obj = ResourceManager.GetObject("logo_no_bg_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap logo_no_bg_64 {
            get {
                object obj = ResourceManager.GetObject("logo_no_bg_64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap logo_no_bg_641 {
            get {
                object obj = ResourceManager.GetObject("logo_no_bg_641", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Logo32_32 {
            get {
                object obj = ResourceManager.GetObject("Logo32_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveCenter {
            get {
                object obj = ResourceManager.GetObject("MoveCenter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveCenter32 {
            get {
                object obj = ResourceManager.GetObject("MoveCenter32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveCenterVertical {
            get {
                object obj = ResourceManager.GetObject("MoveCenterVertical", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap MoveCenterVertical32 {
            get {
                object obj = ResourceManager.GetObject("MoveCenterVertical32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NeoLabelLayout1 {
            get {
                object obj = ResourceManager.GetObject("NeoLabelLayout1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NeoLabelLayout2 {
            get {
                object obj = ResourceManager.GetObject("NeoLabelLayout2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap object_position_bring_front16 {
            get {
                object obj = ResourceManager.GetObject("object-position-bring-front16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap object_position_bring_front32 {
            get {
                object obj = ResourceManager.GetObject("object_position_bring_front32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap object_position_send_back16 {
            get {
                object obj = ResourceManager.GetObject("object-position-send-back16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap object_position_send_back32 {
            get {
                object obj = ResourceManager.GetObject("object_position_send_back32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap objects_group16 {
            get {
                object obj = ResourceManager.GetObject("objects-group16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap objects_group32 {
            get {
                object obj = ResourceManager.GetObject("objects_group32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap objects_ungroup16 {
            get {
                object obj = ResourceManager.GetObject("objects-ungroup16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap objects_ungroup32 {
            get {
                object obj = ResourceManager.GetObject("objects_ungroup32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap open_filled16 {
            get {
                object obj = ResourceManager.GetObject("open_filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap open_filled32 {
            get {
                object obj = ResourceManager.GetObject("open_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap open_filled64 {
            get {
                object obj = ResourceManager.GetObject("open_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OrientationLanscape {
            get {
                object obj = ResourceManager.GetObject("OrientationLanscape", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OrientationLanscape180 {
            get {
                object obj = ResourceManager.GetObject("OrientationLanscape180", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OrientationPortrait {
            get {
                object obj = ResourceManager.GetObject("OrientationPortrait", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OrientationPortrait180 {
            get {
                object obj = ResourceManager.GetObject("OrientationPortrait180", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap padlock_filled32 {
            get {
                object obj = ResourceManager.GetObject("padlock_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap padlock_filled64 {
            get {
                object obj = ResourceManager.GetObject("padlock_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap padlock_open_filled32 {
            get {
                object obj = ResourceManager.GetObject("padlock_open_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap padlock_open_filled64 {
            get {
                object obj = ResourceManager.GetObject("padlock_open_filled64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_center16 {
            get {
                object obj = ResourceManager.GetObject("paragraph-align-center16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_center32 {
            get {
                object obj = ResourceManager.GetObject("paragraph_align_center32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_justified16 {
            get {
                object obj = ResourceManager.GetObject("paragraph-align-justified16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_justified32 {
            get {
                object obj = ResourceManager.GetObject("paragraph_align_justified32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_left16 {
            get {
                object obj = ResourceManager.GetObject("paragraph-align-left16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_left32 {
            get {
                object obj = ResourceManager.GetObject("paragraph_align_left32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_right16 {
            get {
                object obj = ResourceManager.GetObject("paragraph-align-right16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap paragraph_align_right32 {
            get {
                object obj = ResourceManager.GetObject("paragraph_align_right32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap picture_filled16 {
            get {
                object obj = ResourceManager.GetObject("picture-filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap picture_filled32 {
            get {
                object obj = ResourceManager.GetObject("picture_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap pictures_filled16 {
            get {
                object obj = ResourceManager.GetObject("pictures-filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap print_preview16 {
            get {
                object obj = ResourceManager.GetObject("print_preview16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap print_preview32 {
            get {
                object obj = ResourceManager.GetObject("print_preview32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Print_Preview64 {
            get {
                object obj = ResourceManager.GetObject("Print_Preview64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap print_preview641 {
            get {
                object obj = ResourceManager.GetObject("print_preview641", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap printer16 {
            get {
                object obj = ResourceManager.GetObject("printer16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap printer32 {
            get {
                object obj = ResourceManager.GetObject("printer32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap printer64 {
            get {
                object obj = ResourceManager.GetObject("printer64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap proximity_card_filled16 {
            get {
                object obj = ResourceManager.GetObject("proximity_card_filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap proximity_card_filled32 {
            get {
                object obj = ResourceManager.GetObject("proximity_card_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Rotate180 {
            get {
                object obj = ResourceManager.GetObject("Rotate180", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Rotate270 {
            get {
                object obj = ResourceManager.GetObject("Rotate270", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Rotate90 {
            get {
                object obj = ResourceManager.GetObject("Rotate90", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RotateNormal {
            get {
                object obj = ResourceManager.GetObject("RotateNormal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap save_all_filled16 {
            get {
                object obj = ResourceManager.GetObject("save-all-filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap save_all_filled32 {
            get {
                object obj = ResourceManager.GetObject("save_all_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap save_as_filled32 {
            get {
                object obj = ResourceManager.GetObject("save_as_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap save_filled16 {
            get {
                object obj = ResourceManager.GetObject("save_filled16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap save_filled32 {
            get {
                object obj = ResourceManager.GetObject("save_filled32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SigmaSymbol64 {
            get {
                object obj = ResourceManager.GetObject("SigmaSymbol64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap sql32 {
            get {
                object obj = ResourceManager.GetObject("sql32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap symbols32 {
            get {
                object obj = ResourceManager.GetObject("symbols32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap table32 {
            get {
                object obj = ResourceManager.GetObject("table32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap text_box16 {
            get {
                object obj = ResourceManager.GetObject("text-box16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap text_box32 {
            get {
                object obj = ResourceManager.GetObject("text_box32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_ellipse16 {
            get {
                object obj = ResourceManager.GetObject("tool-draw-ellipse16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_ellipse32 {
            get {
                object obj = ResourceManager.GetObject("tool_draw_ellipse32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_line16 {
            get {
                object obj = ResourceManager.GetObject("tool-draw-line16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_line32 {
            get {
                object obj = ResourceManager.GetObject("tool_draw_line32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_rectangle16 {
            get {
                object obj = ResourceManager.GetObject("tool-draw-rectangle16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_draw_rectangle32 {
            get {
                object obj = ResourceManager.GetObject("tool_draw_rectangle32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_selection_direct16 {
            get {
                object obj = ResourceManager.GetObject("tool-selection-direct16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_selection_direct32 {
            get {
                object obj = ResourceManager.GetObject("tool_selection_direct32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_zoom16 {
            get {
                object obj = ResourceManager.GetObject("tool-zoom16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap tool_zoom32 {
            get {
                object obj = ResourceManager.GetObject("tool_zoom32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap window_arrange_horizontal {
            get {
                object obj = ResourceManager.GetObject("window_arrange_horizontal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap window_arrange_horizontal32 {
            get {
                object obj = ResourceManager.GetObject("window-arrange-horizontal32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap window_arrange_vertical {
            get {
                object obj = ResourceManager.GetObject("window_arrange_vertical", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap window_arrange_vertical32 {
            get {
                object obj = ResourceManager.GetObject("window-arrange-vertical32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_in16 {
            get {
                object obj = ResourceManager.GetObject("zoom-in16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_in32 {
            get {
                object obj = ResourceManager.GetObject("zoom_in32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_out16 {
            get {
                object obj = ResourceManager.GetObject("zoom-out16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap zoom_out32 {
            get {
                object obj = ResourceManager.GetObject("zoom_out32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
