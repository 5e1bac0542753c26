/*
 * Dialog that shows the two settings as check boxes and, on OK, passes a new Settings object to
 * the SettingsController before it closes. Cancel closes through the button's DialogResult without
 * calling the controller. The designer code lays out the controls with fixed text. The constructor
 * then sets the check states from the given settings, replaces the text with resource strings and
 * sizes the form to the wider check box.
 */
namespace AutoUpdater.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using AutoUpdater.Controllers;
    using AutoUpdater.Models;
    using AutoUpdater.Properties;

    /// <summary>
    /// Settings form.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>Settings controller.</summary>
        private readonly SettingsController _controller;

        #region [Designer]

        /// <summary>Required designer variable.</summary>
        private IContainer components;

        /// <summary>Module autorun.</summary>
        private CheckBox cbLoadOnStartup;

        /// <summary>Binding Source.</summary>
        private BindingSource bsPeriod;

        /// <summary>Button for cancel.</summary>
        private Button btnCancel;

        /// <summary>Button for OK.</summary>
        private Button btnOK;

        /// <summary>Group for common options.</summary>
        private GroupBox gbCommon;

        /// <summary>Periodically check.</summary>
        private CheckBox cbPeriodicallyCheck;

        /// <summary>Help.</summary>
        private ToolTip toolTip;

        /// <see cref="IDisposable.Dispose"/>
        /// <param name="disposing">Dispose mark.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding source and the tooltip. They are released only when
            // disposing is true, not on the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The base class disposes the child controls and the form handle.
            base.Dispose(disposing);
        }

        /// <summary>Initialize form.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbLoadOnStartup = new System.Windows.Forms.CheckBox();
            this.bsPeriod = new System.Windows.Forms.BindingSource(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbCommon = new System.Windows.Forms.GroupBox();
            this.cbPeriodicallyCheck = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsPeriod)).BeginInit();
            this.gbCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbLoadOnStartup
            // 
            this.cbLoadOnStartup.AutoSize = true;
            this.cbLoadOnStartup.Location = new System.Drawing.Point(6, 19);
            this.cbLoadOnStartup.Name = "cbLoadOnStartup";
            this.cbLoadOnStartup.Size = new System.Drawing.Size(176, 17);
            this.cbLoadOnStartup.TabIndex = 0;
            this.cbLoadOnStartup.Text = "Загружать вместе с Windows";
            this.cbLoadOnStartup.UseVisualStyleBackColor = true;
            // 
            // bsPeriod
            // 
            this.bsPeriod.AllowNew = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(169, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(88, 88);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "ОК";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_OnClick);
            // 
            // gbCommon
            // 
            this.gbCommon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCommon.Controls.Add(this.cbPeriodicallyCheck);
            this.gbCommon.Controls.Add(this.cbLoadOnStartup);
            this.gbCommon.Location = new System.Drawing.Point(12, 12);
            this.gbCommon.Name = "gbCommon";
            this.gbCommon.Size = new System.Drawing.Size(232, 70);
            this.gbCommon.TabIndex = 5;
            this.gbCommon.TabStop = false;
            this.gbCommon.Text = "Основные";
            // 
            // cbPeriodicallyCheck
            // 
            this.cbPeriodicallyCheck.AutoSize = true;
            this.cbPeriodicallyCheck.Location = new System.Drawing.Point(6, 42);
            this.cbPeriodicallyCheck.Name = "cbPeriodicallyCheck";
            this.cbPeriodicallyCheck.Size = new System.Drawing.Size(223, 17);
            this.cbPeriodicallyCheck.TabIndex = 1;
            this.cbPeriodicallyCheck.Text = "Автоматически проверять обновления";
            this.cbPeriodicallyCheck.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(256, 123);
            this.Controls.Add(this.gbCommon);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(262, 151);
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки";
            ((System.ComponentModel.ISupportInitialize)(this.bsPeriod)).EndInit();
            this.gbCommon.ResumeLayout(false);
            this.gbCommon.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>Main constructor.</summary>
        /// <param name="controller">Settings controller.</param>
        /// <param name="settings">Settings.</param>
        public SettingsForm(SettingsController controller, Settings settings)
        {
            // Kept for btnOK_OnClick, which hands the edited values back.
            _controller = controller;

            // form controls init
            InitializeComponent();

            // icon
            Icon = Icon.FromHandle(Resources.SettingsIcon.GetHicon());

            // init values
            cbPeriodicallyCheck.Checked = settings.PeriodicallyCheck;
            // The form keeps no reference to the settings object; only these two flags are copied
            // into the boxes.
            cbLoadOnStartup.Checked = settings.LoadOnStartup;

            // init translate
            cbPeriodicallyCheck.Text = Resources.PeriodicallyCheckTitle;
            // Replaces the designer text with resource strings. This must come before the width is
            // computed, because the AutoSize boxes resize to their new text.
            cbLoadOnStartup.Text = Resources.LoadOnStartupTitle;

            // init toolTips
            toolTip.SetToolTip(cbPeriodicallyCheck, Resources.PeriodicallyCheckTipMessage);
            // Tooltips are attached through the shared ToolTip component, so they are disposed
            // with components.
            toolTip.SetToolTip(cbLoadOnStartup, Resources.LoadOnStartupTipMessage);

            // check boxes size
            Width = Math.Max(cbPeriodicallyCheck.Width, cbLoadOnStartup.Width) + 40;
        }

        /// <summary>OK button click.</summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnOK_OnClick(object sender, EventArgs e)
        {
            // A fresh Settings is built from the two boxes, and only these two values are set on
            // it.
            _controller.ChangeSettings(
                new Settings
                    {
                        PeriodicallyCheck = cbPeriodicallyCheck.Checked,
                        LoadOnStartup = cbLoadOnStartup.Checked
                    });
            // btnOK has no DialogResult, so this Close call is what ends the dialog after the
            // controller has been called.
            Close();
        }
    }
}
