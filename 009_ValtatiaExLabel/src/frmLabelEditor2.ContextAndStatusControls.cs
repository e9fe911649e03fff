/*
 * Wraps the form's context menu, status bar, tray icon, tabbed MDI manager, background worker and
 * main menu components in properties. Setters that carry a handler keep it attached to whichever
 * component the property currently holds. Each such setter detaches the handler from the old
 * instance, stores the new one, then attaches it there, so replacing a component moves the
 * subscription instead of adding a second one. Every setter locks the form instance while it runs,
 * and every getter just returns the stored reference. Properties with no handler, such as
 * separators and parent menus, only store the value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Valtatia.ExLabel;

public partial class frmLabelEditor2 : Form
{
    /// <summary>
    /// Context-menu Select All item. Its clicks go to mnuSelectAll_Click, the same handler name the
    /// main-menu naming uses, so both entry points run one routine.
    /// </summary>
    private ToolStripMenuItem cmSelectAll
    {
        get
        {
            return _cmSelectAll;
        }

        // Synchronized on an instance member makes the runtime lock the form object for the whole
        // setter. Two threads assigning at once therefore cannot interleave the detach and attach
        // steps. The getter takes no lock.
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // A new delegate is built on each call. Removing it still finds the earlier
            // subscription, because delegate equality compares target and method, not object
            // identity.
            EventHandler value2 = mnuSelectAll_Click;
            // Detach from the previous item before overwriting the field. Without this, an item
            // that is swapped out would keep invoking the handler when clicked.
            var cmSelectAllsub = _cmSelectAll;
            // The null check covers the first assignment, when no item has been stored yet.
            if (cmSelectAllsub is not null)
                cmSelectAllsub.Click -= value2;
            _cmSelectAll = value;
            // Re-reading the field means the handler goes on exactly what was stored. For example,
            // assigning the same item twice removes and re-adds the handler, leaving one
            // subscription, so one click runs the handler once. Assigning null detaches and
            // attaches nothing.
            cmSelectAllsub = _cmSelectAll;
            if (cmSelectAllsub is not null)
                cmSelectAllsub.Click += value2;
        }
    }

    /// <summary>
    /// Separators raise no events here, so this setter only stores the value. The lock is kept for
    /// uniformity with the other setters.
    /// </summary>
    private ToolStripSeparator toolStripMenuItem11
    {
        get
        {
            return _toolStripMenuItem11;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem11 = value;
        }
    }

    /// <summary>
    /// Unlock entry. It shares the handler named mnuUnlockSelectedItems_Click, so the context menu
    /// and main menu unlock the same selection.
    /// </summary>
    private ToolStripMenuItem cmUnlock
    {
        get
        {
            return _cmUnlock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuUnlockSelectedItems_Click;
            var cmUnlocksub = _cmUnlock;
            if (cmUnlocksub is not null)
                cmUnlocksub.Click -= value2;
            _cmUnlock = value;
            cmUnlocksub = _cmUnlock;
            if (cmUnlocksub is not null)
                cmUnlocksub.Click += value2;
        }
    }

    /// <summary>
    /// Lock entry, wired like cmUnlock but to mnuLockSelectedItems_Click. Swapping one of these two
    /// items leaves the other's subscription untouched.
    /// </summary>
    private ToolStripMenuItem cmLock
    {
        get
        {
            return _cmLock;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuLockSelectedItems_Click;
            var cmLocksub = _cmLock;
            if (cmLocksub is not null)
                cmLocksub.Click -= value2;
            _cmLock = value;
            cmLocksub = _cmLock;
            if (cmLocksub is not null)
                cmLocksub.Click += value2;
        }
    }

    private ToolStripSeparator toolStripMenuItem10
    {
        get
        {
            return _toolStripMenuItem10;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem10 = value;
        }
    }

    /// <summary>
    /// Z-order entry. It sends the selection to the back by way of the shared mnuSendToBack_Click
    /// handler.
    /// </summary>
    private ToolStripMenuItem cmSendToBack
    {
        get
        {
            return _cmSendToBack;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuSendToBack_Click;
            var cmSendToBacksub = _cmSendToBack;
            if (cmSendToBacksub is not null)
                cmSendToBacksub.Click -= value2;
            _cmSendToBack = value;
            cmSendToBacksub = _cmSendToBack;
            if (cmSendToBacksub is not null)
                cmSendToBacksub.Click += value2;
        }
    }

    /// <summary>
    /// Counterpart of cmSendToBack, bound to mnuBringToFront_Click.
    /// </summary>
    private ToolStripMenuItem cmBringToFront
    {
        get
        {
            return _cmBringToFront;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuBringToFront_Click;
            var cmBringToFrontsub = _cmBringToFront;
            if (cmBringToFrontsub is not null)
                cmBringToFrontsub.Click -= value2;
            _cmBringToFront = value;
            cmBringToFrontsub = _cmBringToFront;
            if (cmBringToFrontsub is not null)
                cmBringToFrontsub.Click += value2;
        }
    }

    private ToolStripSeparator toolStripMenuItem9
    {
        get
        {
            return _toolStripMenuItem9;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem9 = value;
        }
    }

    /// <summary>
    /// Single-step z-order move backward, using mnuSendBackward_Click.
    /// </summary>
    private ToolStripMenuItem cmSendBackward
    {
        get
        {
            return _cmSendBackward;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuSendBackward_Click;
            var cmSendBackwardsub = _cmSendBackward;
            if (cmSendBackwardsub is not null)
                cmSendBackwardsub.Click -= value2;
            _cmSendBackward = value;
            cmSendBackwardsub = _cmSendBackward;
            if (cmSendBackwardsub is not null)
                cmSendBackwardsub.Click += value2;
        }
    }

    /// <summary>
    /// Single-step move forward, using mnuBringForward_Click. Together with the three items above,
    /// it makes up four reorder commands.
    /// </summary>
    private ToolStripMenuItem cmBringForward
    {
        get
        {
            return _cmBringForward;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuBringForward_Click;
            var cmBringForwardsub = _cmBringForward;
            if (cmBringForwardsub is not null)
                cmBringForwardsub.Click -= value2;
            _cmBringForward = value;
            cmBringForwardsub = _cmBringForward;
            if (cmBringForwardsub is not null)
                cmBringForwardsub.Click += value2;
        }
    }

    /// <summary>
    /// Arrange is a parent entry that holds the reorder items. It has no Click handler of its own,
    /// so only its children act.
    /// </summary>
    private ToolStripMenuItem cmArrange
    {
        get
        {
            return _cmArrange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmArrange = value;
        }
    }

    private ToolStripSeparator toolStripMenuItem8
    {
        get
        {
            return _toolStripMenuItem8;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem8 = value;
        }
    }

    /// <summary>
    /// Unlike most context items, this one uses a handler with the cm prefix, cmSetPicture_Click,
    /// rather than a main-menu handler.
    /// </summary>
    private ToolStripMenuItem cmSetPicture
    {
        get
        {
            return _cmSetPicture;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = cmSetPicture_Click;
            var cmSetPicturesub = _cmSetPicture;
            if (cmSetPicturesub is not null)
                cmSetPicturesub.Click -= value2;
            _cmSetPicture = value;
            cmSetPicturesub = _cmSetPicture;
            if (cmSetPicturesub is not null)
                cmSetPicturesub.Click += value2;
        }
    }

    /// <summary>
    /// Also bound to a cm-prefixed handler, cmFont_Click.
    /// </summary>
    private ToolStripMenuItem cmFont
    {
        get
        {
            return _cmFont;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = cmFont_Click;
            var cmFontsub = _cmFont;
            if (cmFontsub is not null)
                cmFontsub.Click -= value2;
            _cmFont = value;
            cmFontsub = _cmFont;
            if (cmFontsub is not null)
                cmFontsub.Click += value2;
        }
    }

    private ToolStripSeparator cmSep1
    {
        get
        {
            return _cmSep1;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmSep1 = value;
        }
    }

    /// <summary>
    /// Paste, Copy and Cut below attach no Click handler in their setters. Assigning them wires no
    /// click behavior through these properties.
    /// </summary>
    private ToolStripMenuItem cmPaste
    {
        get
        {
            return _cmPaste;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmPaste = value;
        }
    }

    private ToolStripMenuItem cmCopy
    {
        get
        {
            return _cmCopy;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmCopy = value;
        }
    }

    private ToolStripMenuItem cmCut
    {
        get
        {
            return _cmCut;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmCut = value;
        }
    }

    /// <summary>
    /// The context menu itself. Its setter subscribes to Opening rather than Click, so the form can
    /// adjust or veto the menu each time it is about to appear.
    /// </summary>
    private ContextMenuStrip cmsContext
    {
        get
        {
            return _cmsContext;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // Opening uses CancelEventHandler. The handler can set Cancel on the event args to
            // stop the menu from showing at all.
            CancelEventHandler value2 = cmsContext_Opening;
            var cmsContextsub = _cmsContext;
            if (cmsContextsub is not null)
                cmsContextsub.Opening -= value2;
            _cmsContext = value;
            cmsContextsub = _cmsContext;
            if (cmsContextsub is not null)
                cmsContextsub.Opening += value2;
        }
    }

    /// <summary>
    /// Status-bar label with no events. It is only stored for other code to write text into.
    /// </summary>
    private ToolStripStatusLabel lblSelectionInfo
    {
        get
        {
            return _lblSelectionInfo;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _lblSelectionInfo = value;
        }
    }

    /// <summary>
    /// The status strip that hosts the labels. It has no handlers, so it is store-only.
    /// </summary>
    private StatusStrip ssStatus
    {
        get
        {
            return _ssStatus;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ssStatus = value;
        }
    }

    /// <summary>
    /// From here on, several properties are internal virtual. Code in the same assembly can reach
    /// them, and a derived form can override them.
    /// </summary>
    internal virtual ToolStripMenuItem cmBarcodeConfig
    {
        get
        {
            return _cmBarcodeConfig;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmBarcodeConfig = value;
        }
    }

    internal virtual ToolStripMenuItem mnuBarcodeWizard
    {
        get
        {
            return _mnuBarcodeWizard;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _mnuBarcodeWizard = value;
        }
    }

    /// <summary>
    /// A derived override of this setter that does not call the base setter would skip the detach
    /// and attach steps. cmProperties_Click would then not follow the new item.
    /// </summary>
    internal virtual ToolStripMenuItem cmProperties
    {
        get
        {
            return _cmProperties;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = cmProperties_Click;
            var cmPropertiessub = _cmProperties;
            if (cmPropertiessub is not null)
                cmPropertiessub.Click -= value2;
            _cmProperties = value;
            cmPropertiessub = _cmProperties;
            if (cmPropertiessub is not null)
                cmPropertiessub.Click += value2;
        }
    }

    /// <summary>
    /// Status label with no handler, used only as a display slot.
    /// </summary>
    internal virtual ToolStripStatusLabel tslProductVersion
    {
        get
        {
            return _tslProductVersion;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _tslProductVersion = value;
        }
    }

    /// <summary>
    /// Infragistics explorer bar. It uses ItemClick with that library's own ItemClickEventHandler
    /// delegate, not the standard EventHandler.
    /// </summary>
    internal virtual Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uebAlignment
    {
        get
        {
            return _uebAlignment;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // The delegate type must match ItemClickEventHandler exactly, or the subscription will
            // not compile.
            Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler value2 = uebAlignment_ItemClick;
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uebAlignmentsub = _uebAlignment;
            if (uebAlignmentsub is not null)
                uebAlignmentsub.ItemClick -= value2;
            _uebAlignment = value;
            uebAlignmentsub = _uebAlignment;
            if (uebAlignmentsub is not null)
                uebAlignmentsub.ItemClick += value2;
        }
    }

    /// <summary>
    /// Tray icon. It subscribes to MouseDoubleClick, so a single click on the icon does nothing
    /// through this wiring.
    /// </summary>
    internal virtual NotifyIcon notifyIconMain
    {
        get
        {
            return _notifyIconMain;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // MouseDoubleClick carries MouseEventArgs, which is why a MouseEventHandler is used
            // here instead of EventHandler.
            MouseEventHandler value2 = notifyIconMain_MouseDoubleClick;
            var notifyIconMainsub = _notifyIconMain;
            if (notifyIconMainsub is not null)
                notifyIconMainsub.MouseDoubleClick -= value2;
            _notifyIconMain = value;
            notifyIconMainsub = _notifyIconMain;
            if (notifyIconMainsub is not null)
                notifyIconMainsub.MouseDoubleClick += value2;
        }
    }

    /// <summary>
    /// Tray context menu. It is stored only, with no Opening handler, unlike cmsContext.
    /// </summary>
    internal virtual ContextMenuStrip cmsSystemTray
    {
        get
        {
            return _cmsSystemTray;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _cmsSystemTray = value;
        }
    }

    /// <summary>
    /// Tray menu Exit item. It is bound to mnuExit_Click, the same handler as mnuExit, but each
    /// property manages its own subscription, so replacing one item leaves the other wired.
    /// </summary>
    internal virtual ToolStripMenuItem ExitToolStripMenuItem
    {
        get
        {
            return _ExitToolStripMenuItem;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuExit_Click;
            var ExitToolStripMenuItemsub = _ExitToolStripMenuItem;
            if (ExitToolStripMenuItemsub is not null)
                ExitToolStripMenuItemsub.Click -= value2;
            _ExitToolStripMenuItem = value;
            ExitToolStripMenuItemsub = _ExitToolStripMenuItem;
            if (ExitToolStripMenuItemsub is not null)
                ExitToolStripMenuItemsub.Click += value2;
        }
    }

    /// <summary>
    /// Background worker. It needs two handlers: DoWork runs on a thread-pool thread and must not
    /// touch controls directly. RunWorkerCompleted is raised on the synchronization context
    /// captured at start, which is the UI thread when started from the form.
    /// </summary>
    internal virtual System.ComponentModel.BackgroundWorker bgwSystemCheck
    {
        get
        {
            return _bgwSystemCheck;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // Both delegates are built up front so they can be detached and attached as a pair.
            System.ComponentModel.DoWorkEventHandler value2 = bgwSystemCheck_DoWork;
            System.ComponentModel.RunWorkerCompletedEventHandler value3 = bgwSystemCheck_RunWorkerCompleted;
            System.ComponentModel.BackgroundWorker bgwSystemChecksub = _bgwSystemCheck;
            // Both handlers are removed together from the old worker. A replaced worker keeps
            // neither, so it cannot finish into this form's completion handler.
            if (bgwSystemChecksub is not null)
            {
                bgwSystemChecksub.DoWork -= value2;
                bgwSystemChecksub.RunWorkerCompleted -= value3;
            }

            // After storing, both handlers attach to the new worker in the same order, DoWork
            // first, then RunWorkerCompleted.
            _bgwSystemCheck = value;
            bgwSystemChecksub = _bgwSystemCheck;
            if (bgwSystemChecksub is not null)
            {
                bgwSystemChecksub.DoWork += value2;
                bgwSystemChecksub.RunWorkerCompleted += value3;
            }
        }
    }

    /// <summary>
    /// A clickable status label. It is the only status label in this group with a Click handler,
    /// tslNewVersionAvailable_Click.
    /// </summary>
    internal virtual ToolStripStatusLabel tslNewVersionAvailable
    {
        get
        {
            return _tslNewVersionAvailable;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = tslNewVersionAvailable_Click;
            var tslNewVersionAvailablesub = _tslNewVersionAvailable;
            if (tslNewVersionAvailablesub is not null)
                tslNewVersionAvailablesub.Click -= value2;
            _tslNewVersionAvailable = value;
            tslNewVersionAvailablesub = _tslNewVersionAvailable;
            if (tslNewVersionAvailablesub is not null)
                tslNewVersionAvailablesub.Click += value2;
        }
    }

    /// <summary>
    /// Plain message label with no events.
    /// </summary>
    internal virtual ToolStripStatusLabel tslMessage
    {
        get
        {
            return _tslMessage;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _tslMessage = value;
        }
    }

    /// <summary>
    /// Status label with no handler, held only for display.
    /// </summary>
    internal virtual ToolStripStatusLabel tslVersionUpToDate
    {
        get
        {
            return _tslVersionUpToDate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _tslVersionUpToDate = value;
        }
    }

    /// <summary>
    /// Status label with no handler, held only for display.
    /// </summary>
    internal virtual ToolStripStatusLabel tslLicenseState
    {
        get
        {
            return _tslLicenseState;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _tslLicenseState = value;
        }
    }

    /// <summary>
    /// Infragistics tabbed MDI manager. Three tab events are wired together on every swap.
    /// </summary>
    internal virtual Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager UltraTabbedMdiManager1
    {
        get
        {
            return _UltraTabbedMdiManager1;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler value2 = UltraTabbedMdiManager1_TabSelected;
            Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler value3 = UltraTabbedMdiManager1_TabDisplaying;
            // TabSelecting takes the cancelable delegate type, so its handler can block a tab
            // switch. TabSelected and TabDisplaying share the plain MdiTabEventHandler type.
            Infragistics.Win.UltraWinTabbedMdi.CancelableMdiTabEventHandler value4 = UltraTabbedMdiManager1_TabSelecting;
            Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager UltraTabbedMdiManager1sub = _UltraTabbedMdiManager1;
            // All three handlers are detached from the previous manager before the field changes.
            // The old manager then raises nothing into this form.
            if (UltraTabbedMdiManager1sub is not null)
            {
                UltraTabbedMdiManager1sub.TabSelected -= value2;
                UltraTabbedMdiManager1sub.TabDisplaying -= value3;
                UltraTabbedMdiManager1sub.TabSelecting -= value4;
            }

            // The new manager receives the same three subscriptions, so a swap never leaves the
            // tabs half-wired.
            _UltraTabbedMdiManager1 = value;
            UltraTabbedMdiManager1sub = _UltraTabbedMdiManager1;
            if (UltraTabbedMdiManager1sub is not null)
            {
                UltraTabbedMdiManager1sub.TabSelected += value2;
                UltraTabbedMdiManager1sub.TabDisplaying += value3;
                UltraTabbedMdiManager1sub.TabSelecting += value4;
            }
        }
    }

    /// <summary>
    /// Main menu strip. It is stored without handlers, and its items are wired individually below.
    /// </summary>
    private DockAreaMenuStrip msMenu
    {
        get
        {
            return _msMenu;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _msMenu = value;
        }
    }

    /// <summary>
    /// Top-level File menu. It is a parent entry only, so its setter attaches nothing.
    /// </summary>
    private ToolStripMenuItem mnuFile
    {
        get
        {
            return _mnuFile;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _mnuFile = value;
        }
    }

    /// <summary>
    /// File &gt; New. From here the main-menu items follow the same detach-store-attach pattern,
    /// each with its own mnu-prefixed handler.
    /// </summary>
    private ToolStripMenuItem mnuNew
    {
        get
        {
            return _mnuNew;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuNew_Click;
            var mnuNewsub = _mnuNew;
            if (mnuNewsub is not null)
                mnuNewsub.Click -= value2;
            _mnuNew = value;
            mnuNewsub = _mnuNew;
            if (mnuNewsub is not null)
                mnuNewsub.Click += value2;
        }
    }

    /// <summary>
    /// File &gt; Open, wired to mnuOpen_Click.
    /// </summary>
    private ToolStripMenuItem mnuOpen
    {
        get
        {
            return _mnuOpen;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuOpen_Click;
            var mnuOpensub = _mnuOpen;
            if (mnuOpensub is not null)
                mnuOpensub.Click -= value2;
            _mnuOpen = value;
            mnuOpensub = _mnuOpen;
            if (mnuOpensub is not null)
                mnuOpensub.Click += value2;
        }
    }

    /// <summary>
    /// Save is private, while Save As below is internal virtual. Only Save As can be overridden by
    /// a derived form.
    /// </summary>
    private ToolStripMenuItem mnuSave
    {
        get
        {
            return _mnuSave;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuSave_Click;
            var mnuSavesub = _mnuSave;
            if (mnuSavesub is not null)
                mnuSavesub.Click -= value2;
            _mnuSave = value;
            mnuSavesub = _mnuSave;
            if (mnuSavesub is not null)
                mnuSavesub.Click += value2;
        }
    }

    /// <summary>
    /// Save As, wired to mnuSaveAs_Click.
    /// </summary>
    internal virtual ToolStripMenuItem mnuSaveAs
    {
        get
        {
            return _mnuSaveAs;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuSaveAs_Click;
            var mnuSaveAssub = _mnuSaveAs;
            if (mnuSaveAssub is not null)
                mnuSaveAssub.Click -= value2;
            _mnuSaveAs = value;
            mnuSaveAssub = _mnuSaveAs;
            if (mnuSaveAssub is not null)
                mnuSaveAssub.Click += value2;
        }
    }

    /// <summary>
    /// Close, wired to mnuClose_Click.
    /// </summary>
    private ToolStripMenuItem mnuClose
    {
        get
        {
            return _mnuClose;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuClose_Click;
            var mnuClosesub = _mnuClose;
            if (mnuClosesub is not null)
                mnuClosesub.Click -= value2;
            _mnuClose = value;
            mnuClosesub = _mnuClose;
            if (mnuClosesub is not null)
                mnuClosesub.Click += value2;
        }
    }

    /// <summary>
    /// Separator inside the File menu, stored only.
    /// </summary>
    private ToolStripSeparator toolStripMenuItem2
    {
        get
        {
            return _toolStripMenuItem2;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem2 = value;
        }
    }

    /// <summary>
    /// Print, wired to mnuPrint_Click.
    /// </summary>
    private ToolStripMenuItem mnuPrint
    {
        get
        {
            return _mnuPrint;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuPrint_Click;
            var mnuPrintsub = _mnuPrint;
            if (mnuPrintsub is not null)
                mnuPrintsub.Click -= value2;
            _mnuPrint = value;
            mnuPrintsub = _mnuPrint;
            if (mnuPrintsub is not null)
                mnuPrintsub.Click += value2;
        }
    }

    /// <summary>
    /// Label setup, wired to mnuLabelSetup_Click.
    /// </summary>
    private ToolStripMenuItem mnuLabelSetup
    {
        get
        {
            return _mnuLabelSetup;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuLabelSetup_Click;
            var mnuLabelSetupsub = _mnuLabelSetup;
            if (mnuLabelSetupsub is not null)
                mnuLabelSetupsub.Click -= value2;
            _mnuLabelSetup = value;
            mnuLabelSetupsub = _mnuLabelSetup;
            if (mnuLabelSetupsub is not null)
                mnuLabelSetupsub.Click += value2;
        }
    }

    /// <summary>
    /// Database setup, wired to mnuDatabaseSetup_Click. It is internal virtual, so an override must
    /// keep the handler wiring.
    /// </summary>
    internal virtual ToolStripMenuItem mnuDatabaseSetup
    {
        get
        {
            return _mnuDatabaseSetup;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuDatabaseSetup_Click;
            var mnuDatabaseSetupsub = _mnuDatabaseSetup;
            if (mnuDatabaseSetupsub is not null)
                mnuDatabaseSetupsub.Click -= value2;
            _mnuDatabaseSetup = value;
            mnuDatabaseSetupsub = _mnuDatabaseSetup;
            if (mnuDatabaseSetupsub is not null)
                mnuDatabaseSetupsub.Click += value2;
        }
    }

    /// <summary>
    /// Separator inside the File menu, stored only.
    /// </summary>
    private ToolStripSeparator toolStripMenuItem3
    {
        get
        {
            return _toolStripMenuItem3;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem3 = value;
        }
    }

    /// <summary>
    /// Recent Files is a parent entry whose setter attaches no handler. Any entries under it are
    /// not wired by this property.
    /// </summary>
    internal virtual ToolStripMenuItem mnuRecentFiles
    {
        get
        {
            return _mnuRecentFiles;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _mnuRecentFiles = value;
        }
    }

    /// <summary>
    /// Separator in the File menu, stored only.
    /// </summary>
    internal virtual ToolStripSeparator ToolStripSeparator7
    {
        get
        {
            return _ToolStripSeparator7;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator7 = value;
        }
    }

    /// <summary>
    /// Main-menu Exit, wired to mnuExit_Click. If both Exit items are assigned, that handler
    /// receives clicks from either.
    /// </summary>
    internal virtual ToolStripMenuItem mnuExit
    {
        get
        {
            return _mnuExit;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuExit_Click;
            var mnuExitsub = _mnuExit;
            if (mnuExitsub is not null)
                mnuExitsub.Click -= value2;
            _mnuExit = value;
            mnuExitsub = _mnuExit;
            if (mnuExitsub is not null)
                mnuExitsub.Click += value2;
        }
    }

    /// <summary>
    /// Top-level Edit menu. It is a parent entry only, with no handler.
    /// </summary>
    private ToolStripMenuItem mnuEdit
    {
        get
        {
            return _mnuEdit;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _mnuEdit = value;
        }
    }

    /// <summary>
    /// Undo, wired to mnuUndo_Click.
    /// </summary>
    private ToolStripMenuItem mnuUndo
    {
        get
        {
            return _mnuUndo;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuUndo_Click;
            var mnuUndosub = _mnuUndo;
            if (mnuUndosub is not null)
                mnuUndosub.Click -= value2;
            _mnuUndo = value;
            mnuUndosub = _mnuUndo;
            if (mnuUndosub is not null)
                mnuUndosub.Click += value2;
        }
    }

    /// <summary>
    /// Redo, wired to mnuRedo_Click. Swapping either the Undo or the Redo item leaves the other's
    /// subscription as it was.
    /// </summary>
    private ToolStripMenuItem mnuRedo
    {
        get
        {
            return _mnuRedo;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            EventHandler value2 = mnuRedo_Click;
            var mnuRedosub = _mnuRedo;
            if (mnuRedosub is not null)
                mnuRedosub.Click -= value2;
            _mnuRedo = value;
            mnuRedosub = _mnuRedo;
            if (mnuRedosub is not null)
                mnuRedosub.Click += value2;
        }
    }

    /// <summary>
    /// Separator in the Edit menu, stored only.
    /// </summary>
    private ToolStripSeparator toolStripMenuItem5
    {
        get
        {
            return _toolStripMenuItem5;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _toolStripMenuItem5 = value;
        }
    }
}
