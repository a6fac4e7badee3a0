using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;

namespace RenleLia
{
	/// <summary>
	/// This control is a notification window that will popup when something needs to notify the user.
	/// <remarks>
	/// 	<para>You need to specify values for the following properties to get it working </para>
	/// 	<list type="table">
	/// 		<listheader>
	/// 			<term>Item</term>
	/// 			<description>Description</description>
	/// 		</listheader>
	/// 		<item>
	/// 			<term>Image</term>
	/// 			<description>An image to show in the window</description>
	/// 		</item>
	/// 		<item>
	/// 			<term>Text</term>
	/// 			<description>Text to display in the QuaveNorNotifierControl</description>
	/// 		</item>
	/// 		<item>
	/// 			<term>Interval</term>
	/// 			<description>Number of milliseconds after which the window will move again</description>
	/// 		</item>
	/// 		<item>
	/// 			<term>Pitch</term>
	/// 			<description>How fast will the window move, this value has to be integer</description>
	/// 		</item>
	/// 	</list>
	/// </remarks>
	/// </summary>
	public class QuaveNorNotifierInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox			_pctLogo;
		private System.Windows.Forms.Timer				_tmrMove;
		private System.Windows.Forms.Label				_lblInfo;
		private int										_nInterval = 10;
		private int										_nPitch = 4;
		private int										_nTimeOut = 1000;
		private System.Drawing.Image					_image = null;
		private System.ComponentModel.IContainer		components;
		private string									_strInfo;
		private System.Windows.Forms.Timer				_tmrEnd;
		private bool									_bHide;
		private bool									_bFinished;

		#region Public attributes
		/// <summary>
		/// How long to wait before closing the QuaveNorNotifierInfo in seconds
		/// </summary>
		[Description("The TimeOut in milliseconds of QuaveNorNotifierControl Info")]
		[Category("Misc...")]
		public int TimeOut
		{
			get
			{
				// Stored in milliseconds, so integer division turns it back to seconds.
				return _nTimeOut/1000;
			}

			set
			{
				_nTimeOut = value * 1000;
				// Must be at least 1 second, since a Timer rejects an Interval of 0 or less.
				_tmrEnd.Interval = value * 1000;
			}
		}

		/// <summary>
		/// Text to show in the QuaveNorNotifierControl
		/// </summary>
		[Category("Misc...")]
		[Description("The text to show in the QuaveNorNotifierControl")]
		public string Info
		{
			get
			{
				return _strInfo;
			}

			set 
			{
				_lblInfo.Text = value;
				_strInfo = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Pitch of window movement in the QuaveNorNotifierControl (in pixels as an integer)
		/// </summary>
		[Description("The Pitch in pixels to move the QuaveNorNotifierControl")]
		[Category("Misc...")]
		public int Pitch
		{
			get{ return _nPitch; }
			set{ _nPitch = value; }
		}

		/// <summary>
		/// Interval after which the QuaveNorNotifierControl will move
		/// </summary>
		[Category("Misc...")]
		[Description("The speed in milliseconds of QuaveNorNotifierControl movement")]
		public int Interval
		{
			get{ return _nInterval; }
			set
			{ 
				_nInterval = value;
				_tmrMove.Interval = value;
			}
		}

		/// <summary>
		/// Set an image in the QuaveNorNotifierInfo
		/// </summary>
		[Category("Misc...")]
		[Description("The Image to be displayed in QuaveNorNotifierControl")]
		public Image Image
		{
			get{ return _image; }
			set
			{
				_pctLogo.Image = value;
				_image = value;
			}
		}

		#endregion

		public QuaveNorNotifierInfo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Starts moving the window back out of view.
		/// </summary>
		private void HideMyInfo()
		{
			// Setting _bHide before ShowInfo skips the reposition there and makes the restarted
			// move timer slide down.
			_bHide = true;
			_bFinished = false;
			ShowInfo();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{			
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuaveNorNotifierInfo));
			this._pctLogo = new System.Windows.Forms.PictureBox();
			this._tmrMove = new System.Windows.Forms.Timer(this.components);
			this._lblInfo = new System.Windows.Forms.Label();
			this._tmrEnd = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// pctLogo
			// 
			this._pctLogo.Location = new System.Drawing.Point(16, 5);
			this._pctLogo.Name = "_pctLogo";
			this._pctLogo.Size = new System.Drawing.Size(40, 40);
			this._pctLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this._pctLogo.TabIndex = 0;
			this._pctLogo.TabStop = false;
			// 
			// tmrMove
			// 
			this._tmrMove.Interval = 10;
			this._tmrMove.Tick += new System.EventHandler(this.TmrMoveTick);
			// 
			// lblInfo
			// 
			this._lblInfo.Location = new System.Drawing.Point(64, 8);
			this._lblInfo.Name = "_lblInfo";
			this._lblInfo.Size = new System.Drawing.Size(272, 32);
			this._lblInfo.TabIndex = 1;
			// 
			// tmrEnd
			// 
			this._tmrEnd.Interval = 1000;
			this._tmrEnd.Tick += new System.EventHandler(this.TmrEndTick);
			// 
			// QuaveNorNotifierInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(350, 50);
			this.ControlBox = false;
			this.Controls.Add(this._lblInfo);
			this.Controls.Add(this._pctLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(1280, 1024);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuaveNorNotifierInfo";
			this.Opacity = 0.5;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This function has to be called after the options are set in the QuaveNorNotifierInfo
		/// to finally show it.
		/// </summary>
		public void ShowInfo()
		{
			// Only place the window when sliding up, so hiding starts from wherever it currently
			// is. It starts just below the screen's bottom edge, 50 pixels in from the right.
			// Shown first, so that it is placed with the size that the first Show scales it to.
			Show();
			if(!_bHide)
			{
				Location = new Point(Screen.PrimaryScreen.Bounds.Right - Size.Width - 50, Screen.PrimaryScreen.Bounds.Bottom);
			}
			
			_lblInfo.Text = _strInfo;
			_pctLogo.Image = _image;
			
			_tmrMove.Start();
		}

		private void TmrEndTick(object sender, System.EventArgs e)
		{
			// Stopped first so the wait fires only once per display.
			_tmrEnd.Stop();
			HideMyInfo();
		}

		private void TmrMoveTick(object sender, System.EventArgs e)
		{
			if(!_bHide)
			{
				Show();
				// Rises until its top is Height + 30 above the bottom. With bottom 1080, Height 50
				// and Pitch 4 it moves from 1080 to 1000 in 20 ticks. Pitch must be positive or
				// this target is never reached.
				if(Top > Screen.PrimaryScreen.Bounds.Bottom - (Height + 30))
				{
					Top -= _nPitch;
					_bFinished = false;
					Refresh();
				}
				else
				{
					// Both flags true stops the move timer and starts the wait timer below.
					_bFinished = true;
					_bHide = true;
				}
			}
			else
			{
				if(!_bFinished)
				{
					if(Top < Screen.PrimaryScreen.Bounds.Bottom)
					{
						Top += _nPitch;
						_bFinished = false;
						Refresh();
					}
					else
					{
						// Clearing _bHide here leaves the wait timer off and lets the next
						// ShowInfo slide up again.
						_bFinished = true;
						_bHide = false;
						Hide();
					}
				}
			}
	
			if(_bFinished)
			{
				_tmrMove.Stop();
			}

			if(_bHide && _bFinished)
			{
				_tmrEnd.Start();
			}
		}
	}
}
