/*
 * Customizes a DevExpress report designer form: construction and disposal log any exception
 * through Logger.Track instead of letting it escape, and layout saving and restoring do nothing.
 */
using DevExpress.XtraReports.UserDesigner;
using System;

namespace time.track
{
    public partial class CustomDesignForm : XRDesignFormExBase
    {
        public CustomDesignForm()
        {
            try
            {
                InitializeComponent();
                // Runs only after InitializeComponent succeeds; if either call throws, the
                // constructor still returns a form.
                AddcustomToolbar();
            }
            catch (Exception exception)
            {
                Logger.Track(exception.ToString());
            }
        }

        private void RemoveExtraDesignPanel()
        {
            // Index 2 is zero-based, so this removes the third design panel.
            base.RemoveDesignPanelAt(2);
            InitOnMyOwn = true;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                Logger.Track(exception.ToString());
            }
        }

        /// <summary>
        /// These empty overrides replace the base layout save and restore, so no layout is stored
        /// or reloaded.
        /// </summary>
        protected override void SaveLayout() { }
        protected override void RestoreLayout() { }
    }
}
