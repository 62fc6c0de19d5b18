/*
 * Edits a Vector4 variable's four components: the default value in one row of spinners, the
 * current value in the row below. It keeps hkStandardVariableEditor's rules: Init loads the
 * spinners without writing back, a default edit is one labelled undo step that dirties the
 * variable's owners, and a current edit runs with undo switched off and is pushed to the runtime.
 * hkQuaternionVariableEditor is this editor with the components of a rotation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;

namespace LanroRen.VariableEditor
{
    public class hkVector4VariableEditor : UserControl, hkIVariableEditor
    {
        public hkVector4VariableEditor()
        {
            string[] names = { "X", "Y", "Z", "W" };
            this.BackColor = Color.FromArgb(225, 225, 225);
            this.Size = new Size(440, 95);
            AddLabel("Default Value:", 9, 35);
            AddLabel("Current Value:", 9, 65);
            for (int i = 0; i < 4; i++)
            {
                AddLabel(names[i], 126 + 86 * i, 12);
                m_defaultSpinners[i] = AddSpinner("defaultValueSpinner" + names[i], i, 33, defaultSpinner_ValueChanged);
                m_currentSpinners[i] = AddSpinner("currentValueSpinner" + names[i], i, 63, currentSpinner_ValueChanged);
            }
        }

        private void AddLabel( string text, int x, int y )
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y + 2);
            label.Text = text;
            this.Controls.Add(label);
        }

        private hkSpinnerControl AddSpinner( string name, int column, int y, EventHandler handler )
        {
            hkSpinnerControl spinner = new hkSpinnerControl();
            spinner.Name = name;
            spinner.Location = new Point(90 + 86 * column, y);
            spinner.Size = new Size(80, 20);
            spinner.Sensitivity = 350;
            spinner.SensitivityIsRelativeToRange = true;
            spinner.ShowGraph = true;
            spinner.ValueChanged += handler;
            this.Controls.Add(spinner);
            return spinner;
        }

        /// <summary>
        /// The limits of every component: the variable's own limits.
        /// </summary>
        protected virtual void GetComponentLimits( hkFloatVariable var, out double min, out double max )
        {
            min = var.MinValue;
            max = var.MaxValue;
        }

        public void Init( hkFloatVariable var )
        {
            m_var = var;
            m_initializing = true;
            double min, max;
            GetComponentLimits(var, out min, out max);
            double[] defaults = var.DefaultComponents;
            double[] currents = var.CurrentComponents;
            for (int i = 0; i < 4; i++)
            {
                m_defaultSpinners[i].Init(defaults[i], 2, min, max, min, max);
                m_currentSpinners[i].Init(currents[i], 2, min, max, min, max);
            }
            m_initializing = false;
        }

        public void EnableCurrentValue()
        {
            foreach (hkSpinnerControl spinner in m_currentSpinners)
            {
                spinner.Enabled = true;
            }
        }

        public void DisableCurrentValue()
        {
            foreach (hkSpinnerControl spinner in m_currentSpinners)
            {
                spinner.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the default in the current spinners; m_initializing keeps the variable as it is.
        /// </summary>
        public void PopulateCurrentFromDefaultValue()
        {
            m_initializing = true;
            for (int i = 0; i < 4; i++)
            {
                m_currentSpinners[i].Value = m_defaultSpinners[i].Value;
            }
            m_initializing = false;
        }

        public void RedisplayCurrentValue()
        {
            if (m_initializing || IsEditingCurrentValue())
            {
                return;
            }
            m_initializing = true;
            double[] currents = m_var.CurrentComponents;
            for (int i = 0; i < 4; i++)
            {
                m_currentSpinners[i].Value = hkStandardVariableEditor.ClampFloatToDecimal((float)currents[i]);
            }
            m_initializing = false;
        }

        public void RefreshCurrentValueFromSDK()
        {
            if (IsEditingCurrentValue())
            {
                return;
            }
            m_var.UpdateValueFromSDK();
        }

        private bool IsEditingCurrentValue()
        {
            foreach (hkSpinnerControl spinner in m_currentSpinners)
            {
                if (spinner.Focused || spinner.ContainsFocus || spinner.Spinning)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rounded through float precision, as the standard editor stores its values.
        /// </summary>
        private static double[] ReadSpinners( hkSpinnerControl[] spinners )
        {
            double[] values = new double[4];
            for (int i = 0; i < 4; i++)
            {
                values[i] = (double)(float)spinners[i].Value;
            }
            return values;
        }

        #region Event Handlers

        /// <summary>
        /// The undo step opened by the first change stays open until the spinner stops spinning,
        /// so a whole drag is one step.
        /// </summary>
        void defaultSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            if (!m_collecting)
            {
                hkUndoSystem.BeginCollecting("Variable Default Value Changed");
                m_collecting = true;
            }
            m_var.DefaultComponents = ReadSpinners(m_defaultSpinners);
            hkDataStore.SetDirtyFlagsOnParents(m_var, hkDirtyFlags.VALUES);
            hkDataStore.MakeTopGraphDirty(m_var);
            if (!((hkSpinnerControl)sender).Spinning)
            {
                hkUndoSystem.EndCollecting();
                m_collecting = false;
            }
        }

        void currentSpinner_ValueChanged( object sender, EventArgs e )
        {
            if (m_initializing || m_var == null)
            {
                return;
            }
            bool saveEnableState = hkUndoSystem.Enable(false);
            m_initializing = true;
            m_var.CurrentComponents = ReadSpinners(m_currentSpinners);
            m_var.PushCurrentValue();
            m_initializing = false;
            hkUndoSystem.Enable(saveEnableState);
        }

        #endregion

        // Member variables

        hkSpinnerControl[] m_defaultSpinners = new hkSpinnerControl[4];
        hkSpinnerControl[] m_currentSpinners = new hkSpinnerControl[4];
        bool m_initializing = false;
        bool m_collecting = false;
        hkFloatVariable m_var;
    }
}
