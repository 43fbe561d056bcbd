using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalvoVik
{
    /// <summary>
    /// A borderless form that is only its background picture. It can be dragged with the left
    /// button (CustomFormMove) and can live in the tray instead of on the desktop (ShowNotify).
    /// </summary>
    public class CustomFormCom : Form
    {
        public CustomFormCom()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;

            _NotifyIcon.MouseClick += new MouseEventHandler(_NotifyIcon_MouseClick);
            _NotifyIcon.MouseDoubleClick += new MouseEventHandler(_NotifyIcon_MouseDoubleClick);
        }

        //-------------------------------------
        // 公開 Methods
        //-------------------------------------

        /// <summary>
        /// Called after each step of a drag with the new location.
        /// </summary>
        public virtual void FormMoved(Point position)
        {
        }

        //-------------------------------------
        // 屬性
        //-------------------------------------

        public bool CustomFormMove
        {
            get { return _CustomFormMove; }
            set { _CustomFormMove = value; }
        }

        /// <summary>
        /// true hides the form and shows the tray icon; false shows the form and hides the icon.
        /// </summary>
        public bool ShowNotify
        {
            get { return _ShowNotify; }
            set
            {
                _ShowNotify = value;
                _NotifyIcon.Visible = value;
                // Before the form is first shown, SetVisibleCore hides it when Application.Run
                // shows it.
                if (_IsShown)
                    Visible = !value;
            }
        }

        public Icon NotifyIcon
        {
            get { return _NotifyIcon.Icon; }
            set { _NotifyIcon.Icon = value; }
        }

        public string NotifyName
        {
            get { return _NotifyIcon.Text; }
            set { _NotifyIcon.Text = value; }
        }

        public ContextMenuStrip NotifyContextMenu
        {
            get { return _NotifyIcon.ContextMenuStrip; }
            set { _NotifyIcon.ContextMenuStrip = value; }
        }

        //-------------------------------------
        // 事件
        //-------------------------------------

        public event MouseEventHandler NotifyIconMouseClick;
        public event MouseEventHandler NotifyIconMouseDoubleClick;

        private void _NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (NotifyIconMouseClick != null)
                NotifyIconMouseClick(this, e);
        }

        private void _NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (NotifyIconMouseDoubleClick != null)
                NotifyIconMouseDoubleClick(this, e);
        }

        protected override void SetVisibleCore(bool value)
        {
            // The first show creates the form and runs its Load; in tray mode it is hidden again
            // at once.
            if (value && !_IsShown)
            {
                base.SetVisibleCore(true);
                _IsShown = true;
            }
            base.SetVisibleCore(value && !_ShowNotify);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The form is only its background picture, which keeps its size whatever the font.
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Remembers where in the form the drag started.
            if (_CustomFormMove && e.Button == MouseButtons.Left)
                _DragOffset = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_CustomFormMove && e.Button == MouseButtons.Left)
            {
                Location = new Point(Left + e.X - _DragOffset.X, Top + e.Y - _DragOffset.Y);
                FormMoved(Location);
            }
            base.OnMouseMove(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _NotifyIcon.Visible = false;
            _NotifyIcon.Dispose();
            base.OnFormClosed(e);
        }

        //-------------------------------------
        // 變數區
        //-------------------------------------
        private System.Windows.Forms.NotifyIcon _NotifyIcon = new System.Windows.Forms.NotifyIcon();
        private bool _CustomFormMove = false;
        private bool _ShowNotify = false;
        private bool _IsShown = false;
        private Point _DragOffset = Point.Empty;
    }
}
