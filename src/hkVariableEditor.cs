/*
 * Shows the type of one referenced float variable and hosts one of three reusable sub-editors that
 * suit it: quaternion, four-component vector or standard. Populate keeps just the chosen
 * sub-editor as a child, loads the variable into it and sets its edit state from the playback
 * mode. Later data, mode and time messages go to whichever editor GetCurrentEditor picks. Its type
 * switch matches Populate's, so messages reach the editor that is on screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using LanroRen.VariableEditor;

namespace LanroRen
{
	public class hkVariableEditor : hkScratchPadBase
	{
		#region Member data
		/// <summary>
		/// The three sub-editors are created once and reused; Populate only changes which one has
		/// this panel as its parent.
		/// </summary>
		private hkStandardVariableEditor m_standardEditor = new hkStandardVariableEditor();
		private hkQuaternionVariableEditor m_quatEditor = new hkQuaternionVariableEditor();
		private hkVector4VariableEditor m_vecEditor = new hkVector4VariableEditor();
		#endregion

		#region Constructors
		public hkVariableEditor()
		{
			InitializeComponent();

			// The base class receives Populate and PopulateDataDirty as callbacks, so they are not
			// called directly from this class.
			Init(typeof(hkFloatVariable), scratchPadBar, new Callback(this.Populate), new Callback(this.PopulateDataDirty));
		}
		#endregion

		/// <summary>
		/// Returns null when no variable is referenced. The type-to-editor mapping must stay in
		/// step with the switch in Populate.
		/// </summary>
		public hkIVariableEditor GetCurrentEditor()
		{
			hkFloatVariable var = GetVariable();
			if (var != null)
			{
				switch (var.VariableType)
				{
					case hkVariableTypeEnum.eVariableTypeQuaternion:
						return m_quatEditor;

					case hkVariableTypeEnum.eVariableTypeVector4:
						return m_vecEditor;

					default:
						return m_standardEditor;
				}
			}
			return null;
		}

		private hkFloatVariable GetVariable()
		{
			// The as cast yields null if the referenced object is not an hkFloatVariable, and
			// every caller treats null as nothing to show.
			return this.m_nodeRef.QuickDeref(0) as hkFloatVariable;
		}

		public override object OnRefMessage(object sender, hkRefMessage msg)
		{
		    var ret = base.OnRefMessage(sender, msg);

			// Only DataChange messages with Distance 1 cause a redisplay. All messages still
			// return the base result unchanged.
			if (msg.Message == "DataChange" && msg.Distance == 1)
			{
				hkIVariableEditor currentEditor = GetCurrentEditor();
				if (currentEditor != null)
				{
					currentEditor.RedisplayCurrentValue();
				}
			}

			return ret;
		}

		public override object OnMessage(object sender, string message, object parm1, object parm2, object parm3)
		{
			// The base result is discarded, and this handler always returns null.
			base.OnMessage(sender, message, parm1, parm2, parm3);

			hkFloatVariable curVar = this.GetVariable();
			if (curVar == null)
			{
				return null;
			}
			
			hkIVariableEditor currentEditor = GetCurrentEditor();
			if (currentEditor == null)
			{
				return null;
			}

			if (message == "PlaybackControlModeChange")
			{
				// A non-string parm1 becomes null through the as cast, so it counts as not
				// recording and disables editing.
				if (parm1 as string == "Recording")
				{
					currentEditor.EnableCurrentValue();
					currentEditor.PopulateCurrentFromDefaultValue();
				}
				else
				{
					currentEditor.DisableCurrentValue();
				}
			}
			else if (message == "PlaybackControlElapsedTimeChange")
			{
				// The value is refreshed from the SDK before the redisplay, so the shown value
				// matches the new playback time.
				currentEditor.RefreshCurrentValueFromSDK();
				currentEditor.RedisplayCurrentValue();
			}
			return null;
		}

		public void PopulateDataDirty()
		{
			// A rebuild happens only when the base class flags the name as dirty.
			if (m_nameDirty)
			{
				Populate();
			}
		}

		private void Populate()
		{
			hkFloatVariable var = GetVariable();
			if (var == null)
			{
				return;
			}

			varTypeTextBox.Text = GetVarTypeText();

			switch (var.VariableType)
			{
				case hkVariableTypeEnum.eVariableTypeQuaternion:
					{
						// The other two editors are detached first, so only one sub-editor is ever
						// a child of the panel.
						m_standardEditor.Parent = null;
						m_vecEditor.Parent = null;

						AttachEditorToUI(m_quatEditor); 
						PopulateChildEditor(m_quatEditor, var);
					}
					break;
				case hkVariableTypeEnum.eVariableTypeVector4:
					{
						m_standardEditor.Parent = null;
						m_quatEditor.Parent = null;

						AttachEditorToUI(m_vecEditor); 
						PopulateChildEditor(m_vecEditor, var);
					}
					break;
				default:
					{
						m_vecEditor.Parent = null;
						m_quatEditor.Parent = null;

						AttachEditorToUI(m_standardEditor); 
						PopulateChildEditor(m_standardEditor, var);
					}
					break;
			}
		}

		private void AttachEditorToUI(UserControl editor)
		{
			// Position and parent are set only on first attach, so repeated Populate calls leave
			// an attached editor where it is. The point (10, 75) sits just below the type label
			// row at y 53.
			if (editor.Parent == null)
			{
				editor.Left = 10;
				editor.Top = 75;
				editor.Parent = this;
			}
		}

		private void PopulateChildEditor(hkIVariableEditor editor, hkFloatVariable var)
		{
			editor.Init(var);

			// This sets the starting edit state from the global viewport mode, matching what
			// OnMessage does on later mode changes.
			if (hkDataStore.ViewportState == hkPlaybackControlModeEnum.ePlaybackControlModeRecordingSimulation)
			{
				editor.EnableCurrentValue();
			}
			else
			{
				editor.DisableCurrentValue();
			}
		}

		private string GetVarTypeText()
		{
			hkFloatVariable var = GetVariable();
			// There is no null check here; the only caller, Populate, has already returned on a
			// null variable. Any type not listed yields an empty string.
			switch (var.VariableType)
			{
				case hkVariableTypeEnum.eVariableTypeFloat:
					return "Float";
				case hkVariableTypeEnum.eVariableTypeBool:
					return "Boolean";
				case hkVariableTypeEnum.eVariableTypeInt32:
					return "Integer 32-bit";
				case hkVariableTypeEnum.eVariableTypeInt16:
					return "Integer 16-bit";
				case hkVariableTypeEnum.eVariableTypeInt8:
					return "Integer 8-bit";
				case hkVariableTypeEnum.eVariableTypeUint32:
					return "Unsigned Integer 32-bit";
				case hkVariableTypeEnum.eVariableTypeUint16:
					return "Unsigned Integer 16-bit";
				case hkVariableTypeEnum.eVariableTypeUint8:
					return "Unsigned Integer 8-bit";
				case hkVariableTypeEnum.eVariableTypeObjectPtr:
					return "Object Pointer";
				case hkVariableTypeEnum.eVariableTypeVector4:
					return "Vector4";
				case hkVariableTypeEnum.eVariableTypeQuaternion:
					return "Quaternion";
			}
			return "";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
            this.label3 = new System.Windows.Forms.Label();
            this.scratchPadBar = new LanroRen.hkScratchPadBar();
            this.varTypeTextBox = new CustomControls.hkLabel();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 3, 57 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 34, 13 );
            this.label3.TabIndex = 2;
            this.label3.Text = "Type:";
            // 
            // scratchPadBar
            // 
            this.scratchPadBar.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 225 ) ) ) ), ( (int)( ( (byte)( 225 ) ) ) ), ( (int)( ( (byte)( 225 ) ) ) ) );
            this.scratchPadBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.scratchPadBar.Location = new System.Drawing.Point( 0, 0 );
            this.scratchPadBar.Name = "scratchPadBar";
            this.scratchPadBar.Size = new System.Drawing.Size( 800, 45 );
            this.scratchPadBar.TabIndex = 0;
            this.scratchPadBar.TitleString = "Variable Editor";
            // 
            // varTypeTextBox
            // 
            this.varTypeTextBox.AllowDrop = true;
            this.varTypeTextBox.BorderColor = System.Drawing.Color.DarkGray;
            this.varTypeTextBox.Location = new System.Drawing.Point( 45, 53 );
            this.varTypeTextBox.Name = "varTypeTextBox";
            this.varTypeTextBox.Padding = new System.Windows.Forms.Padding( 2 );
            this.varTypeTextBox.Size = new System.Drawing.Size( 106, 20 );
            this.varTypeTextBox.TabIndex = 310;
            this.varTypeTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // hkVariableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size( 800, 310 );
            this.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 225 ) ) ) ), ( (int)( ( (byte)( 225 ) ) ) ), ( (int)( ( (byte)( 225 ) ) ) ) );
            this.Controls.Add( this.varTypeTextBox );
            this.Controls.Add( this.scratchPadBar );
            this.Controls.Add( this.label3 );
            this.Name = "hkVariableEditor";
            this.Size = new System.Drawing.Size( 727, 193 );
            this.ResumeLayout( false );
            this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label3;
		private hkScratchPadBar scratchPadBar;
		private CustomControls.hkLabel varTypeTextBox;
	}
}
