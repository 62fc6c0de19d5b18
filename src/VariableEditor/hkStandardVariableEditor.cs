/*
 * Edits one variable through four spinners: default value, current value, and its minimum and
 * maximum limits. Init picks decimal places and hard limits from the variable type and loads the
 * spinners, and the INVALID type hides every control. Each ValueChanged handler writes its spinner
 * back to the variable. Default, minimum and maximum edits are wrapped by BeginSpin and EndSpin
 * into one undo collection that stays open while that spinner is still spinning, while
 * current-value edits run with undo switched off. The shared m_initializing flag makes the
 * handlers and RedisplayCurrentValue return early while code, not the user, is setting spinner
 * values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanroRen.VariableEditor
{
    /// <summary>
    /// Handlers ignore events while m_var is null, but RedisplayCurrentValue and
    /// RefreshCurrentValueFromSDK read m_var directly, so Init must run before either is called.
    /// </summary>
    public class hkStandardVariableEditor : UserControl, hkIVariableEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and gives every spinner a 0 to 1 range; InitSpinners replaces these
        /// ranges and values when Init runs. BeginInit and SuspendLayout batch the property
        /// assignments until the matching EndInit and ResumeLayout calls at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.defaultValueSpinner = new CustomControls.hkSpinnerControl();
            this.currentValueSpinner = new CustomControls.hkSpinnerControl();
            this.theGroupBox = new System.Windows.Forms.GroupBox();
            this.maximumValueLabel = new System.Windows.Forms.Label();
            this.minimumValueLabel = new System.Windows.Forms.Label();
            this.minimumValueSpinner = new CustomControls.hkSpinnerControl();
            this.maximumValueSpinner = new CustomControls.hkSpinnerControl();
            this.currentValueLabel = new System.Windows.Forms.Label();
            this.defaultValueLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentValueSpinner)).BeginInit();
            this.theGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minimumValueSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maximumValueSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultValueSpinner
            // 
            this.defaultValueSpinner.CurrentMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.defaultValueSpinner.CurrentMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.defaultValueSpinner.DefaultMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.defaultValueSpinner.DefaultMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.defaultValueSpinner.DefaultValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.defaultValueSpinner.Location = new System.Drawing.Point(90, 33);
            this.defaultValueSpinner.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.defaultValueSpinner.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.defaultValueSpinner.Name = "defaultValueSpinner";
            this.defaultValueSpinner.Sensitivity = new decimal(new int[] { 350, 0, 0, 0 });
            this.defaultValueSpinner.SensitivityIsRelativeToRange = true;
            this.defaultValueSpinner.ShowGraph = true;
            this.defaultValueSpinner.Size = new System.Drawing.Size(106, 20);
            this.defaultValueSpinner.Slop = 3;
            this.defaultValueSpinner.TabIndex = 0;
            this.defaultValueSpinner.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.defaultValueSpinner.ValueMultiplier = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // currentValueSpinner
            // 
            this.currentValueSpinner.CurrentMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.currentValueSpinner.CurrentMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.currentValueSpinner.DefaultMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.currentValueSpinner.DefaultMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.currentValueSpinner.DefaultValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.currentValueSpinner.Location = new System.Drawing.Point(90, 63);
            this.currentValueSpinner.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.currentValueSpinner.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.currentValueSpinner.Name = "currentValueSpinner";
            this.currentValueSpinner.Sensitivity = new decimal(new int[] { 350, 0, 0, 0 });
            this.currentValueSpinner.SensitivityIsRelativeToRange = true;
            this.currentValueSpinner.ShowGraph = true;
            this.currentValueSpinner.Size = new System.Drawing.Size(106, 20);
            this.currentValueSpinner.Slop = 3;
            this.currentValueSpinner.TabIndex = 1;
            this.currentValueSpinner.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.currentValueSpinner.ValueMultiplier = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // theGroupBox
            // 
            this.theGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.theGroupBox.Controls.Add(this.maximumValueLabel);
            this.theGroupBox.Controls.Add(this.minimumValueLabel);
            this.theGroupBox.Controls.Add(this.minimumValueSpinner);
            this.theGroupBox.Controls.Add(this.maximumValueSpinner);
            this.theGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.theGroupBox.Location = new System.Drawing.Point(216, 12);
            this.theGroupBox.Name = "theGroupBox";
            this.theGroupBox.Size = new System.Drawing.Size(185, 82);
            this.theGroupBox.TabIndex = 13;
            this.theGroupBox.TabStop = false;
            this.theGroupBox.Text = "Value Limits";
            // 
            // maximumValueLabel
            // 
            this.maximumValueLabel.AutoSize = true;
            this.maximumValueLabel.Location = new System.Drawing.Point(13, 23);
            this.maximumValueLabel.Name = "maximumValueLabel";
            this.maximumValueLabel.Size = new System.Drawing.Size(54, 13);
            this.maximumValueLabel.TabIndex = 3;
            this.maximumValueLabel.Text = "Maximum:";
            // 
            // minimumValueLabel
            // 
            this.minimumValueLabel.AutoSize = true;
            this.minimumValueLabel.Location = new System.Drawing.Point(16, 53);
            this.minimumValueLabel.Name = "minimumValueLabel";
            this.minimumValueLabel.Size = new System.Drawing.Size(51, 13);
            this.minimumValueLabel.TabIndex = 1;
            this.minimumValueLabel.Text = "Minimum:";
            // 
            // minimumValueSpinner
            // 
            this.minimumValueSpinner.CurrentMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.minimumValueSpinner.CurrentMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.minimumValueSpinner.DefaultMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.minimumValueSpinner.DefaultMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.minimumValueSpinner.DefaultValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.minimumValueSpinner.Location = new System.Drawing.Point(73, 51);
            this.minimumValueSpinner.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.minimumValueSpinner.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.minimumValueSpinner.Name = "minimumValueSpinner";
            this.minimumValueSpinner.Sensitivity = new decimal(new int[] { 350, 0, 0, 0 });
            this.minimumValueSpinner.SensitivityIsRelativeToRange = true;
            this.minimumValueSpinner.ShowGraph = true;
            this.minimumValueSpinner.Size = new System.Drawing.Size(97, 20);
            this.minimumValueSpinner.Slop = 3;
            this.minimumValueSpinner.TabIndex = 3;
            this.minimumValueSpinner.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.minimumValueSpinner.ValueMultiplier = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // maximumValueSpinner
            // 
            this.maximumValueSpinner.CurrentMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.maximumValueSpinner.CurrentMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.maximumValueSpinner.DefaultMax = new decimal(new int[] { 1, 0, 0, 0 });
            this.maximumValueSpinner.DefaultMin = new decimal(new int[] { 0, 0, 0, 0 });
            this.maximumValueSpinner.DefaultValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.maximumValueSpinner.Location = new System.Drawing.Point(73, 21);
            this.maximumValueSpinner.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maximumValueSpinner.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.maximumValueSpinner.Name = "maximumValueSpinner";
            this.maximumValueSpinner.Sensitivity = new decimal(new int[] { 350, 0, 0, 0 });
            this.maximumValueSpinner.SensitivityIsRelativeToRange = true;
            this.maximumValueSpinner.ShowGraph = true;
            this.maximumValueSpinner.Size = new System.Drawing.Size(97, 20);
            this.maximumValueSpinner.Slop = 3;
            this.maximumValueSpinner.TabIndex = 2;
            this.maximumValueSpinner.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.maximumValueSpinner.ValueMultiplier = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // currentValueLabel
            // 
            this.currentValueLabel.AutoSize = true;
            this.currentValueLabel.Location = new System.Drawing.Point(9, 65);
            this.currentValueLabel.Name = "currentValueLabel";
            this.currentValueLabel.Size = new System.Drawing.Size(74, 13);
            this.currentValueLabel.TabIndex = 12;
            this.currentValueLabel.Text = "Current Value:";
            // 
            // defaultValueLabel
            // 
            this.defaultValueLabel.AutoSize = true;
            this.defaultValueLabel.Location = new System.Drawing.Point(9, 35);
            this.defaultValueLabel.Name = "defaultValueLabel";
            this.defaultValueLabel.Size = new System.Drawing.Size(74, 13);
            this.defaultValueLabel.TabIndex = 11;
            this.defaultValueLabel.Text = "Default Value:";
            // 
            // hkStandardVariableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.Controls.Add(this.defaultValueSpinner);
            this.Controls.Add(this.currentValueSpinner);
            this.Controls.Add(this.theGroupBox);
            this.Controls.Add(this.currentValueLabel);
            this.Controls.Add(this.defaultValueLabel);
            this.Name = "hkStandardVariableEditor";
            this.Size = new System.Drawing.Size(413, 111);
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentValueSpinner)).EndInit();
            this.theGroupBox.ResumeLayout(false);
            this.theGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minimumValueSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maximumValueSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CustomControls.hkSpinnerControl defaultValueSpinner;
        private CustomControls.hkSpinnerControl currentValueSpinner;
        private System.Windows.Forms.GroupBox theGroupBox;
        private System.Windows.Forms.Label maximumValueLabel;
        private System.Windows.Forms.Label minimumValueLabel;
        private CustomControls.hkSpinnerControl minimumValueSpinner;
        private CustomControls.hkSpinnerControl maximumValueSpinner;
        private System.Windows.Forms.Label currentValueLabel;
        private System.Windows.Forms.Label defaultValueLabel;

        /// <summary>
        /// The handlers are attached only after InitializeComponent, so none of the designer's
        /// property assignments reach them.
        /// </summary>
        public hkStandardVariableEditor()
        {
            InitializeComponent();
            defaultValueSpinner.ValueChanged += new EventHandler(defaultValueSpinner_ValueChanged);
            currentValueSpinner.ValueChanged += new EventHandler(currentValueSpinner_ValueChanged);
            minimumValueSpinner.ValueChanged += new EventHandler(minimumValueSpinner_ValueChanged);
            maximumValueSpinner.ValueChanged += new EventHandler(maximumValueSpinner_ValueChanged);
        }

        /// <summary>
        /// m_initializing stays true for the whole method, so loading the spinners neither writes
        /// back to the variable nor opens undo collections. For example, INT8 gets 0 decimal places
        /// and hard limits of -128 and 127, while FLOAT gets 2 places and ±9999999. A type outside
        /// the switch leaves the spinners as they were.
        /// </summary>
        public void Init( hkFloatVariable var )
        {
            m_var = var;
            m_initializing = true;
            switch (m_var.VariableType)
            {
                case hkVariableTypeEnum.FLOAT:
                    InitSpinners(m_var, 2, -9999999.0, 9999999.0, false);
                    break;
                case hkVariableTypeEnum.BOOL:
                    // BOOL is the only type that passes true for lockMinMaxSpinners.
                    InitSpinners(m_var, 0, 0.0, 1.0, true);
                    break;
                case hkVariableTypeEnum.INT32:
                    InitSpinners(m_var, 0, int.MinValue, int.MaxValue, false);
                    break;
                case hkVariableTypeEnum.INT16:
                    InitSpinners(m_var, 0, short.MinValue, short.MaxValue, false);
                    break;
                case hkVariableTypeEnum.INT8:
                    InitSpinners(m_var, 0, sbyte.MinValue, sbyte.MaxValue, false);
                    break;
                case hkVariableTypeEnum.UINT32:
                    InitSpinners(m_var, 0, 0.0, uint.MaxValue, false);
                    break;
                case hkVariableTypeEnum.UINT16:
                    InitSpinners(m_var, 0, 0.0, ushort.MaxValue, false);
                    break;
                case hkVariableTypeEnum.UINT8:
                    InitSpinners(m_var, 0, 0.0, byte.MaxValue, false);
                    break;
            }
            // Visibility is set in both branches, so one editor instance can be re-initialised
            // from an invalid variable to a valid one and back.
            if (m_var.VariableType == hkVariableTypeEnum.INVALID)
            {
                theGroupBox.Visible = false;
                currentValueLabel.Visible = false;
                defaultValueLabel.Visible = false;
                minimumValueLabel.Visible = false;
                maximumValueLabel.Visible = false;
                currentValueSpinner.Visible = false;
                defaultValueSpinner.Visible = false;
                minimumValueSpinner.Visible = false;
                maximumValueSpinner.Visible = false;
            }
            else
            {
                theGroupBox.Visible = true;
                currentValueLabel.Visible = true;
                defaultValueLabel.Visible = true;
                minimumValueLabel.Visible = true;
                maximumValueLabel.Visible = true;
                currentValueSpinner.Visible = true;
                defaultValueSpinner.Visible = true;
                minimumValueSpinner.Visible = true;
                maximumValueSpinner.Visible = true;
            }
            m_initializing = false;
        }

        /// <summary>
        /// The limits are copied before the value so the default fits the range. With
        /// m_initializing set, currentValueSpinner_ValueChanged returns early, so only the display
        /// changes and m_var.Value is not written.
        /// </summary>
        public void PopulateCurrentFromDefaultValue()
        {
            m_initializing = true;
            currentValueSpinner.Minimum = minimumValueSpinner.Value;
            currentValueSpinner.Maximum = maximumValueSpinner.Value;
            currentValueSpinner.Value = defaultValueSpinner.Value;
            m_initializing = false;
        }

        public void EnableCurrentValue()
        {
            currentValueSpinner.Enabled = true;
        }

        public void DisableCurrentValue()
        {
            currentValueSpinner.Enabled = false;
        }

        /// <summary>
        /// Converts without throwing. Infinities fall into the two range checks, for example
        /// float.PositiveInfinity returns decimal.MaxValue. NaN fails both comparisons and makes
        /// the cast throw, and because NaN &gt; 0 is false, the catch returns decimal.MinValue.
        /// </summary>
        public static decimal ClampFloatToDecimal( float f )
        {
            if (f < (float)decimal.MinValue)
            {
                return decimal.MinValue;
            }
            if (f > (float)decimal.MaxValue)
            {
                return decimal.MaxValue;
            }
            try
            {
                return (decimal)f;
            }
            catch
            {
                if (f > 0.0f)
                {
                    return decimal.MaxValue;
                }
                else
                {
                    return decimal.MinValue;
                }
            }
        }

        /// <summary>
        /// Returns while the user has focus on the current spinner or is dragging it, so an outside
        /// refresh never overwrites an edit in progress. m_initializing is raised so that this
        /// assignment is not written back to the variable by currentValueSpinner_ValueChanged.
        /// </summary>
        public void RedisplayCurrentValue()
        {
            if (m_initializing)
            {
                return;
            }
            if (currentValueSpinner.Focused || currentValueSpinner.ContainsFocus || currentValueSpinner.Spinning)
            {
                return;
            }
            m_initializing = true;
            switch (m_var.VariableType)
            {
                case hkVariableTypeEnum.FLOAT:
                    currentValueSpinner.Value = ClampFloatToDecimal(m_var.FloatValue);
                    break;
                case hkVariableTypeEnum.BOOL:
                    // A bool is shown as 1 for true and 0 for false, matching the 0 to 1 limits
                    // that Init gives BOOL.
                    currentValueSpinner.Value = (m_var.BoolValue) ? (1) : (0);
                    break;
                case hkVariableTypeEnum.INT8:
                case hkVariableTypeEnum.UINT8:
                    currentValueSpinner.Value = m_var.Int8Value;
                    break;
                case hkVariableTypeEnum.INT16:
                case hkVariableTypeEnum.UINT16:
                    currentValueSpinner.Value = m_var.Int16Value;
                    break;
                case hkVariableTypeEnum.INT32:
                case hkVariableTypeEnum.UINT32:
                    currentValueSpinner.Value = m_var.Int32Value;
                    break;
            }
            m_initializing = false;
        }

        /// <summary>
        /// Uses the same focus test as RedisplayCurrentValue. It only refreshes m_var; the spinner
        /// shows the new value once RedisplayCurrentValue is called.
        /// </summary>
        public void RefreshCurrentValueFromSDK()
        {
            if (currentValueSpinner.Focused || currentValueSpinner.ContainsFocus || currentValueSpinner.Spinning)
            {
                return;
            }
            m_var.UpdateValueFromSDK();
        }

        /// <summary>
        /// The default and current spinners get the variable's own limits in both range pairs. The
        /// minimum and maximum spinners get the hard limits as their second pair. In the locked
        /// case their first pair is the variable's limits rather than the hard limits.
        /// </summary>
        void InitSpinners( hkFloatVariable variable, int decimalPlaces, double hardMin, double hardMax, bool lockMinMaxSpinners )
        {
            defaultValueSpinner.Init(variable.DefaultValue, decimalPlaces,
                variable.MinValue, variable.MaxValue,
                variable.MinValue, variable.MaxValue);
            currentValueSpinner.Init(variable.Value, decimalPlaces,
                variable.MinValue, variable.MaxValue,
                variable.MinValue, variable.MaxValue);
            if (lockMinMaxSpinners)
            {
                minimumValueSpinner.Init(variable.MinValue, decimalPlaces,
                    variable.MinValue, variable.MaxValue,
                    hardMin, hardMax);
                maximumValueSpinner.Init(variable.MaxValue, decimalPlaces,
                    variable.MinValue, variable.MaxValue,
                    hardMin, hardMax);
            }
            else
            {
                minimumValueSpinner.Init(variable.MinValue, decimalPlaces,
                    hardMin, hardMax,
                    hardMin, hardMax);
                // Unlike the value spinners, these spinners use a fixed sensitivity that is not
                // scaled by their range, which here spans the full hard limits.
                minimumValueSpinner.Sensitivity = 10;
                minimumValueSpinner.SensitivityIsRelativeToRange = false;
                minimumValueSpinner.Increment = 1.0M;
                maximumValueSpinner.Init(variable.MaxValue, decimalPlaces,
                    hardMin, hardMax,
                    hardMin, hardMax);
                maximumValueSpinner.Sensitivity = 10;
                maximumValueSpinner.SensitivityIsRelativeToRange = false;
                maximumValueSpinner.Increment = 1.0M;
            }
        }

        #region Event Handlers

        /// <summary>
        /// The (double)(float) cast rounds through float precision, so 0.1 is stored as
        /// 0.100000001490116. BeginSpin and EndSpin keep a whole drag as one undo step.
        /// </summary>
        void defaultValueSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            BeginSpin(defaultValueSpinner);
            m_var.DefaultValue = (double)(float)defaultValueSpinner.Value;
            hkDataStore.SetDirtyFlagsOnParents(m_var, hkDirtyFlags.VALUES);       // So that the files get saved.
            hkDataStore.MakeTopGraphDirty(m_var);                                 // There may be other objects that need to be able to tell that the value changed.
            EndSpin(defaultValueSpinner);
        }

        /// <summary>
        /// Current-value edits are not dirty-flagged and leave no undo step. m_initializing is
        /// raised during the write, so RedisplayCurrentValue and this handler return early if they
        /// are reached while PushCurrentValue runs. Restoring saveEnableState, rather than forcing
        /// true, keeps undo off if a caller had already disabled it.
        /// </summary>
        void currentValueSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            // If this spinner triggered undo/redo, things get messed up.  So shut
            // the undo system off when we come through here.
            bool saveEnableState = hkUndoSystem.Enable(false);
            m_initializing = true;
            m_var.Value = (double)(float)currentValueSpinner.Value;
            m_var.PushCurrentValue();
            m_initializing = false;
            hkUndoSystem.Enable(saveEnableState);
        }

        /// <summary>
        /// A new minimum pushes the other spinners up to it. For example, with current 3 and
        /// maximum 4, setting the minimum to 5 moves both to 5. If the maximum assignment raises
        /// its handler, that handler's BeginSpin sees m_collecting and its EndSpin sees a different
        /// active spinner, so the change joins this undo step.
        /// </summary>
        void minimumValueSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            BeginSpin(minimumValueSpinner);
            m_var.MinValue = (double)(float)minimumValueSpinner.Value;
            // Adjust other fields to accomodate.
            if (minimumValueSpinner.Value > currentValueSpinner.Value)
            {
                currentValueSpinner.Value = minimumValueSpinner.Value;
            }
            maximumValueSpinner.DefaultMin = minimumValueSpinner.Value;
            if (maximumValueSpinner.Value < minimumValueSpinner.Value)
            {
                maximumValueSpinner.Value = minimumValueSpinner.Value;
            }
            currentValueSpinner.DefaultMin = minimumValueSpinner.Value;
            defaultValueSpinner.DefaultMin = minimumValueSpinner.Value;

            currentValueSpinner.CurrentMin = minimumValueSpinner.Value;
            defaultValueSpinner.CurrentMin = minimumValueSpinner.Value;

            // Invalidate image will be regenerated on next call to Paint().
            defaultValueSpinner.Minimum = minimumValueSpinner.Value;
            currentValueSpinner.Minimum = minimumValueSpinner.Value;
            // Invalidate followed by Update repaints both value spinners immediately, rather than
            // waiting for the next paint cycle.
            currentValueSpinner.Invalidate();
            currentValueSpinner.Update();
            defaultValueSpinner.Invalidate();
            defaultValueSpinner.Update();
            EndSpin(minimumValueSpinner);
        }

        /// <summary>
        /// Mirrors the minimum handler with a downward clamp. For example, with current 8 and
        /// minimum 9, setting the maximum to 6 moves both to 6.
        /// </summary>
        void maximumValueSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            BeginSpin(maximumValueSpinner);
            m_var.MaxValue = (double)(float)maximumValueSpinner.Value;
            if (maximumValueSpinner.Value < currentValueSpinner.Value)
            {
                currentValueSpinner.Value = maximumValueSpinner.Value;
            }
            minimumValueSpinner.DefaultMax = maximumValueSpinner.Value;
            if (minimumValueSpinner.Value > maximumValueSpinner.Value)
            {
                minimumValueSpinner.Value = maximumValueSpinner.Value;
            }
            currentValueSpinner.DefaultMax = maximumValueSpinner.Value;
            defaultValueSpinner.DefaultMax = maximumValueSpinner.Value;

            currentValueSpinner.CurrentMax = maximumValueSpinner.Value;
            defaultValueSpinner.CurrentMax = maximumValueSpinner.Value;

            // Invalidate image will be regenerated on next call to Paint().
            defaultValueSpinner.Maximum = maximumValueSpinner.Value;
            currentValueSpinner.Maximum = maximumValueSpinner.Value;
            currentValueSpinner.Invalidate();
            currentValueSpinner.Update();
            defaultValueSpinner.Invalidate();
            defaultValueSpinner.Update();
            EndSpin(maximumValueSpinner);
        }

        /// <summary>
        /// Only the first call opens a collection. Later calls during the same drag, including
        /// nested ones from other spinners, do nothing, so the label and m_activeSpinner come from
        /// the spinner that started the step.
        /// </summary>
        private void BeginSpin( CustomControls.hkSpinnerControl spinner )
        {
            if (!m_collecting)
            {
                string label = "*** ERROR ***";
                if (spinner == defaultValueSpinner)
                {
                    label = "Variable Default Value Changed";
                }
                if (spinner == currentValueSpinner)
                {
                    label = "Variable Current Value Changed";
                }
                if (spinner == minimumValueSpinner)
                {
                    label = "Variable Minimum Value Changed";
                }
                if (spinner == maximumValueSpinner)
                {
                    label = "Variable Maximum Value Changed";
                }
                hkUndoSystem.BeginCollecting(label);
                m_collecting = true;
                m_activeSpinner = spinner;
            }
        }

        /// <summary>
        /// Closes the collection only for the spinner that opened it, and only once it has stopped
        /// spinning. Every ValueChanged during a drag therefore lands in the same undo step.
        /// </summary>
        private void EndSpin( CustomControls.hkSpinnerControl spinner )
        {
            if (m_collecting && (spinner == m_activeSpinner) && !spinner.Spinning)
            {
                hkUndoSystem.EndCollecting();
                m_collecting = false;
                m_activeSpinner = null;
            }
        }

        #endregion

        // Member variables

        bool m_initializing = false;
        /// <summary>
        /// Null until Init runs; the handlers test for null before using it.
        /// </summary>
        hkFloatVariable m_var;
        /// <summary>
        /// True between BeginSpin opening an undo collection and EndSpin closing it.
        /// </summary>
        bool m_collecting = false;
        /// <summary>
        /// The spinner whose BeginSpin opened the current collection; only its EndSpin can close
        /// it.
        /// </summary>
        CustomControls.hkSpinnerControl m_activeSpinner = null;
    }
}
