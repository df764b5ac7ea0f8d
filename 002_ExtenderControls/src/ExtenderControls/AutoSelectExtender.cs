using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace ExtenderControls
{
    /// <summary>
    /// This class allows you to highlight the contents of any text box,
    /// combo box, or numeric up down triggered by tab selection, mouse
    /// selection, or by simply setting the focus.  This eliminates the hassle
    /// of having to click on the contents to change it after tabbing, and
    /// provides a single, consistent interface to highlight text.
    /// 
    /// To use the component, simply drag and drop it onto your form.  Doing so
    /// adds an "AutoSelect" property to all the text box, combo
    /// box, and numeric up down controls within the form.  Selecting
    /// "AutoSelect" enables highlighting for that control.
    /// </summary>
    [ProvideProperty("AutoSelect", typeof(Control))]
    [LicenseProvider(typeof(Crypto.ComponentLicenseProvider))]
    [ToolboxBitmap(typeof(TextBox))]
    public sealed class AutoSelectExtender : System.ComponentModel.Component, IExtenderProvider
    {
        /// <summary>
        /// Held per control so the map records an explicit false as well as true.
        /// </summary>
        private class ControlState
        {
            public bool AutoSelect;

            public ControlState(bool autoSelect)
            {
                this.AutoSelect=autoSelect;
            }
        }

        /// <summary>
        /// Determines whether autoselect is enabled for each control.
        /// </summary>
        Dictionary<Control, ControlState> autoSelects=new Dictionary<Control,ControlState>();

        public AutoSelectExtender()
		{
            // Validated before anything else so that an unlicensed component throws before it is
            // added to a container.
            LicenseManager.Validate(GetType());
            InitializeComponent();
		}

		public AutoSelectExtender(System.ComponentModel.IContainer container)
		{
            LicenseManager.Validate(GetType());
            container.Add(this);
            InitializeComponent();
		}

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		   components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Returns the value of AutoSelect for the referenced control.
        /// </summary>
        [Description("Use AutoSelect on this control")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool GetAutoSelect(Control control)
        {
            // Controls never passed to SetAutoSelect report false, matching the DefaultValue.
            return autoSelects.ContainsKey(control) && autoSelects[control].AutoSelect;
        }

        /// <summary>
        /// Sets the value of AutoSelect for the referenced control.
        /// </summary>
        public void SetAutoSelect(Control control, bool autoSelect)
        {
            // Handlers are attached even when autoSelect is false; the handlers read this flag,
            // so a control set to false is left alone.
            autoSelects[control] = new ControlState(autoSelect);

            // Skipped at design time so the designer surface does not get the selection behaviour.
            if( this.DesignMode==false ) {
                // Removing before adding keeps each handler attached once, however often
                // SetAutoSelect is called for the same control.
                control.Enter -= new System.EventHandler(this.enter_TextBoxBase);
                control.Enter += new System.EventHandler(this.enter_TextBoxBase);

                control.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.mouseDown_TextBoxBase);
                control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown_TextBoxBase);

                control.Leave -= new System.EventHandler(this.leave_TextBoxBase);
                control.Leave += new System.EventHandler(this.leave_TextBoxBase);
            }
        }

        private void enter_TextBoxBase(object sender, System.EventArgs e)
        {
            if( !GetAutoSelect((Control)sender) )
                return;

            TextBoxBase textBoxBase=sender as TextBoxBase;
            if( textBoxBase!=null )
            {
                textBoxBase.SelectAll();
                return;
            }

            ComboBox comboBox=sender as ComboBox;
            if( comboBox!=null )
            {
                comboBox.SelectAll();
                return;
            }

            // Any sender that is neither a TextBoxBase nor a ComboBox is assumed to be a
            // NumericUpDown; another control type would throw here.
            NumericUpDown numericUpDown=sender as NumericUpDown;
            numericUpDown.Select(0,numericUpDown.Text.Length);
        }

        //It is necessary to ignore multiple mouse down events of the same control
        //which occur in the event that the user tabs out of the control and back in
        private Control lastMouseDownObj=null;

        /// <summary>
        /// Only the first mouse down after entering a control selects all, so later clicks can
        /// place the caret normally.
        /// </summary>
        private void mouseDown_TextBoxBase(object sender, MouseEventArgs e)
        {
            if( !GetAutoSelect((Control)sender) )
                return;

            TextBoxBase textBoxBase=sender as TextBoxBase;
            if( textBoxBase!=null )
            {
                if(lastMouseDownObj == null || lastMouseDownObj != textBoxBase) 
                {
                    lastMouseDownObj=textBoxBase;
                    textBoxBase.SelectAll();
                }

                return;
            }

            ComboBox comboBox=sender as ComboBox;
            if( comboBox!=null )
            {
                if(lastMouseDownObj == null || lastMouseDownObj != comboBox) 
                {
                    lastMouseDownObj=comboBox;
                    comboBox.SelectAll();
                }

                return;
            }

            NumericUpDown numericUpDown=sender as NumericUpDown;
            if(lastMouseDownObj == null || lastMouseDownObj != numericUpDown) 
            {
                lastMouseDownObj=numericUpDown;
                numericUpDown.Select(0,numericUpDown.Text.Length);
            }
        }

        private void leave_TextBoxBase(object sender, System.EventArgs e)
        {
            // Clearing the last control lets the next click after re-entering select all again.
            lastMouseDownObj=null;
        }

        public bool CanExtend(Object target)
        {
            // These three are the only types the enter and mouse down handlers can deal with.
            return target is ComboBox ||
                target is NumericUpDown ||
                target is TextBoxBase;
        }
    }
}
