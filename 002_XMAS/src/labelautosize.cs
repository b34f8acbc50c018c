using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace XMAS
{
	/// <summary>
	/// Summary description for LabelAutoSize.
	/// </summary>
	public class LabelAutoSize : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblAuto;
		private int intLines = 0;
		private string strText = "";
		private int intMaxCharsPerLine = 0;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LabelAutoSize()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			lblAuto.Font = this.Font; 
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblAuto = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblAuto
			// 
			this.lblAuto.BackColor = System.Drawing.Color.Gainsboro;
			this.lblAuto.Name = "lblAuto";
			this.lblAuto.Size = new System.Drawing.Size(152, 152);
			this.lblAuto.TabIndex = 0;
			// 
			// LabelAutoSize
			// 
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblAuto});
			this.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Italic);
			this.Name = "LabelAutoSize";
			this.Size = new System.Drawing.Size(152, 150);
			this.Resize += new System.EventHandler(this.LabelAutoSize_Resize);
			this.SizeChanged += new System.EventHandler(this.LabelAutoSize_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LabelAutoSize_Paint);
			this.ResumeLayout(false);

		}
		#endregion
				
		[Category("Appearance")]
		public override string Text
		{
			get
			{
				return strText;
			}
			set
			{
				strText = value;
				UpdateLines();
			}
		}

		[Category("Appearance")]
		public override Color BackColor
		{
			get
			{
				return lblAuto.BackColor;
			}
			set
			{
				lblAuto.BackColor = value;
			}
		}

		private void UpdateLines()
		{
			intLines = 0;
			// Example: a width of 152 gives (152 - 6.66) / 6.533 ≈ 22.25, so 22 characters per
			// line. A width below about ten pixels still gives one.
			intMaxCharsPerLine = Math.Max(Convert.ToInt32((this.Width - 6.66) / 6.533), 1);
			lblAuto.Text = "";
			AddLines(strText);
			// Example: 3 lines give 3 * 12.2 = 36.6, rounded to 37, plus 4 = 41. Empty text still
			// counts as one line, which gives 16.
			this.Height = Convert.ToInt32(intLines * 12.2) + 4;
		}


		private void AddLines(string text)
		{
			int intLastIndex = 0;

			if (text.Length <= this.intMaxCharsPerLine)
			{
				lblAuto.Text += ReplaceASCII(text);
				intLines++;
			}
			else
			{
				string strTemp = text.Substring(0, this.intMaxCharsPerLine);
				// A line break inside the first line's width ends the line there. The "\n\n" adds
				// a blank line, so two lines are counted.
				intLastIndex = strTemp.IndexOfAny(new char[] {'\r', '\n'});
				if (intLastIndex > -1)
				{
					strTemp = text.Substring(0, intLastIndex);
					lblAuto.Text += ReplaceASCII(strTemp) + "\n\n";
					intLines++;
					intLines++;
				}
				else if (text.Substring(this.intMaxCharsPerLine, 1).Equals(" "))
				{
					lblAuto.Text += ReplaceASCII(strTemp) + "\n";
					intLines++;
				}
				else if (text.Substring(this.intMaxCharsPerLine-1, 1).Equals(","))
				{
					lblAuto.Text += ReplaceASCII(strTemp) + "\n";
					intLines++;
				}
				else if (text.Substring(this.intMaxCharsPerLine-1, 1).Equals("-"))
				{
					lblAuto.Text += ReplaceASCII(strTemp) + "\n";
					intLines++;
				}
				else
				{
					// Otherwise back up to the last space. A word longer than a line is cut one
					// character early to make room for the hyphen, but never before its first
					// character, so a line of one character still moves on.
					intLastIndex = strTemp.LastIndexOfAny(new char[] {' '});
					if (intLastIndex > -1)
					{
						strTemp = text.Substring(0, intLastIndex);
						lblAuto.Text += ReplaceASCII(strTemp) + "\n";
					}
					else
					{
						strTemp = text.Substring(0, Math.Max(this.intMaxCharsPerLine-1, 1));
						lblAuto.Text += ReplaceASCII(strTemp) + "-\n";
					}
					intLines++;
				}
				// Trim drops the leading break characters and spaces, so the next line starts on
				// text. The recursion ends once the rest fits on one line.
				AddLines(text.Substring(strTemp.Length).Trim());
			}
		}

		private void LabelAutoSize_Resize(object sender, System.EventArgs e)
		{
			lblAuto.Size = this.Size;
			UpdateLines();
		}

		private void LabelAutoSize_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			lblAuto.Refresh();
		}

		// Have to replace ASCII Ampersand with: &&
		private string ReplaceASCII(string strText)
		{
			// Label treats a single & as a mnemonic marker, so it would not show.
			return Regex.Replace(strText, "&", "&&");			
		}
	}
}
