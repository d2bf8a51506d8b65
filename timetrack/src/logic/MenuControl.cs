/*
 * Pairs a ListMenus value with a Windows Forms control in a mutable holder; neither value is
 * checked when set.
 */
namespace time.track.logic
{
    using global::track.application.Logic.Objects;
    using System.Windows.Forms;

    public class MenuControl
    {
        private global::track.application.Logic.Objects.ListMenus _buttonSelected;
        private Control _control;

        public MenuControl()
        {
            // A parameterless instance starts at ListMenus.None with no control, so anyone reading
            // Control must allow for null.
            this._buttonSelected =ListMenus.None;
            this._control = null;
        }

        /// <summary>
        /// Both arguments are stored exactly as passed, including a null control or any ListMenus
        /// value.
        /// </summary>
        public MenuControl(global::track.application.Logic.Objects.ListMenus buttonSelected, Control control)
        {
            this._buttonSelected = buttonSelected;
            this._control = control;
        }

        public global::track.application.Logic.Objects.ListMenus ButtonSelected
        {
            get
            {
                return _buttonSelected; 
            }
            set
            {
                _buttonSelected = value; 
            }
        }

        public Control Control
        {
            get
            {
                return _control; 
            }
            set
            {
                _control = value; 
            }
        }
    }
}
