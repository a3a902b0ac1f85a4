using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ChessBank.Forms;

namespace ChessBank
{
	/// <summary>
	/// A simple Application that demonstrates how to put an icon in the System Tray with 
	/// a context menu attached.
	/// </summary>
	public class SystemTray : System.Windows.Forms.ApplicationContext
	{
		#region Private instance attributes

		private System.Windows.Forms.NotifyIcon notify;
		private System.Windows.Forms.ContextMenu cmNotify;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miRestore;
		private System.Windows.Forms.MenuItem miSeparator;
		private System.Windows.Forms.MenuItem miViewGame;
		private System.Windows.Forms.MenuItem miViewQuiz;
		private System.Windows.Forms.MenuItem miView01xq;
		private System.ComponentModel.IContainer components;

		#endregion
		/// <summary>
		/// Created at field initialization so the constructor can take the tray icon from it and
		/// hand it to Program.MainApp before the tray icon exists.
		/// </summary>
		frmMain frm = new frmMain ();
		/// <summary>
		/// Standard constructor.  Fires up the notify icon and initializes the 
		/// context menu from the Designer properties.
		/// </summary>
		public SystemTray()
		{
			// Every place that replaces frm also updates Program.MainApp, so the two refer to the
			// same window.
			Program.MainApp = frm;
			if (components == null)
			{
				components = new System.ComponentModel.Container();
			}

			this.cmNotify = new System.Windows.Forms.ContextMenu();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miRestore = new System.Windows.Forms.MenuItem();
			this.miSeparator = new System.Windows.Forms.MenuItem();
			this.miViewGame = new System.Windows.Forms.MenuItem();
			this.miViewQuiz = new System.Windows.Forms.MenuItem();
			this.miView01xq = new System.Windows.Forms.MenuItem();
			// 
			// cmNotify
			// 
			this.cmNotify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.miRestore, this.miViewGame, this.miViewQuiz, this.miView01xq, this.miSeparator, this.miExit});
			// 
			// miRestore
			// 
			this.miRestore.Index = 0;
			this.miRestore.Text = "Restore";
			// Restore shares the double-click handler, so both paths rebuild a disposed main
			// window the same way.
			this.miRestore.Click += new System.EventHandler(this.notify_DoubleClick);
			// 
			// miViewGame
			// 
			this.miViewGame.Index = 1;
			this.miViewGame.Text = "View random game";
			this.miViewGame.Click += new System.EventHandler(viewRandomGame);
			// 
			// miViewQuiz
			// 
			this.miViewQuiz.Index = 2;
			this.miViewQuiz.Text = "View random quiz";
			this.miViewQuiz.Click += new System.EventHandler(viewRandomQuiz);
			// 
			// miView01xq
			// 
			this.miView01xq.Index = 3;
			this.miView01xq.Text = "View 01xq game";
			this.miView01xq.Click += new System.EventHandler(view01xqGame);
			// 
			// miSeparator
			// 
			this.miSeparator.Index = 4;
			// A caption of "-" makes ContextMenu draw a separator line instead of a clickable
			// item.
			this.miSeparator.Text = "-";
			// 
			// miExit
			// 
			this.miExit.Index = 5;
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// notify
			// 
			this.notify = new System.Windows.Forms.NotifyIcon(this.components);
			this.notify.Icon = frm.Icon;
			this.notify.ContextMenu = this.cmNotify;
			this.notify.Text = "ChessBank";
			this.notify.Visible = true;
			this.notify.DoubleClick += new System.EventHandler(this.notify_DoubleClick);

			// fire up the main window
			frm.Show();
		}

		/// <summary>
		/// Show the main form when the notification icon is double-clicked.
		/// </summary>
		private void notify_DoubleClick(object sender, System.EventArgs e)
		{
			// A closed form is disposed and cannot be shown again, so a fresh one replaces it and
			// Program.MainApp follows.
			if (frm==null)
			{
				frm = new frmMain ();
				Program.MainApp = frm;
			}
			else if (frm.IsDisposed)
			{
				frm = new frmMain ();
				Program.MainApp = frm;
			}
			frm.WindowState = FormWindowState.Maximized;
			frm.Show ();
		}

		/// <summary>
		/// Exit the Application when requested.
		/// </summary>
		private void miExit_Click(object sender, System.EventArgs e)
		{
			// clean up icon on tray
			notify.Dispose ();
			// close the main window
			frm.Close ();		
			// dispose the main window
			frm.Dispose ();
			// Application.Exit closes any other open forms, such as random game windows, and
			// ExitThread then ends this context's message loop.
			Application.Exit ();			
			ExitThread();
		}

		private void viewRandomGame (Object sender, System.EventArgs e)
	{
			// The local frm hides the field, so each click opens a new untracked window and leaves
			// the main window alone.
			frmRandomGame frm = new frmRandomGame ();
			frm.Show ();
	}

		private void viewRandomQuiz (Object sender, System.EventArgs e)
	{
			frmRandomQuiz frm = new frmRandomQuiz ();
			frm.Show ();
	}

		private void view01xqGame (Object sender, System.EventArgs e)
	{
			frm01xqGame frm = new frm01xqGame ();
			frm.Show ();
	}
	}
}
