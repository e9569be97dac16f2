using System;
using System.Drawing;
using System.Windows.Forms;
using BradaRex;
using TalviBex.Colors;

namespace TalviBex.Controls
{
	partial class PlaylistPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.playlistSpliter = new System.Windows.Forms.SplitContainer();
			this.filelistLayout = new System.Windows.Forms.TableLayoutPanel();
			this.filelistSpliter = new System.Windows.Forms.SplitContainer();
			this.dirLayout = new System.Windows.Forms.TableLayoutPanel();
			this.driveList = new System.Windows.Forms.DriveComboBox();
			this.dirList = new System.Windows.Forms.DirListBox();
			this.fileLayout = new System.Windows.Forms.TableLayoutPanel();
			this.addAllMediaButton = new TalviBex.Controls.JMButton();
			this.filelist = new System.Windows.Forms.FileListBox();
			this.addMediaButton = new TalviBex.Controls.JMButton();
			this.filelistLabel = new System.Windows.Forms.Label();
			this.playlistLayout = new System.Windows.Forms.TableLayoutPanel();
			this.mediaMoveDownButton = new TalviBex.Controls.JMButton();
			this.mediaMoveUpButton = new TalviBex.Controls.JMButton();
			this.removeAllMediaButton = new TalviBex.Controls.JMButton();
			this.removeMediaButton = new TalviBex.Controls.JMButton();
			this.playlistLabel = new System.Windows.Forms.Label();
			this.playlist = new System.Windows.Forms.ListBox();
			((System.ComponentModel.ISupportInitialize)(this.playlistSpliter)).BeginInit();
			this.playlistSpliter.Panel1.SuspendLayout();
			this.playlistSpliter.Panel2.SuspendLayout();
			this.playlistSpliter.SuspendLayout();
			this.filelistLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filelistSpliter)).BeginInit();
			this.filelistSpliter.Panel1.SuspendLayout();
			this.filelistSpliter.Panel2.SuspendLayout();
			this.filelistSpliter.SuspendLayout();
			this.dirLayout.SuspendLayout();
			this.fileLayout.SuspendLayout();
			this.playlistLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// playlistSpliter
			// 
			this.playlistSpliter.CausesValidation = false;
			this.playlistSpliter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlistSpliter.Location = new System.Drawing.Point(0, 0);
			this.playlistSpliter.Margin = new System.Windows.Forms.Padding(0);
			this.playlistSpliter.Name = "playlistSpliter";
			// 
			// playlistSpliter.Panel1
			// 
			this.playlistSpliter.Panel1.Controls.Add(this.filelistLayout);
			// 
			// playlistSpliter.Panel2
			// 
			this.playlistSpliter.Panel2.Controls.Add(this.playlistLayout);
			this.playlistSpliter.Size = new System.Drawing.Size(728, 360);
			this.playlistSpliter.SplitterDistance = 337;
			this.playlistSpliter.TabIndex = 1;
			this.playlistSpliter.TabStop = false;
			// 
			// filelistLayout
			// 
			this.filelistLayout.ColumnCount = 1;
			this.filelistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filelistLayout.Controls.Add(this.filelistSpliter, 0, 1);
			this.filelistLayout.Controls.Add(this.filelistLabel, 0, 0);
			this.filelistLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filelistLayout.Location = new System.Drawing.Point(0, 0);
			this.filelistLayout.Name = "filelistLayout";
			this.filelistLayout.RowCount = 2;
			this.filelistLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.filelistLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.filelistLayout.Size = new System.Drawing.Size(337, 360);
			this.filelistLayout.TabIndex = 0;
			// 
			// filelistSpliter
			// 
			this.filelistSpliter.CausesValidation = false;
			this.filelistSpliter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filelistSpliter.Location = new System.Drawing.Point(0, 24);
			this.filelistSpliter.Margin = new System.Windows.Forms.Padding(0);
			this.filelistSpliter.Name = "filelistSpliter";
			// 
			// filelistSpliter.Panel1
			// 
			this.filelistSpliter.Panel1.Controls.Add(this.dirLayout);
			// 
			// filelistSpliter.Panel2
			// 
			this.filelistSpliter.Panel2.Controls.Add(this.fileLayout);
			this.filelistSpliter.Size = new System.Drawing.Size(337, 336);
			this.filelistSpliter.SplitterDistance = 156;
			this.filelistSpliter.TabIndex = 1;
			this.filelistSpliter.TabStop = false;
			// 
			// dirLayout
			// 
			this.dirLayout.ColumnCount = 1;
			this.dirLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.dirLayout.Controls.Add(this.driveList, 0, 0);
			this.dirLayout.Controls.Add(this.dirList, 0, 1);
			this.dirLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dirLayout.Location = new System.Drawing.Point(0, 0);
			this.dirLayout.Margin = new System.Windows.Forms.Padding(0);
			this.dirLayout.Name = "dirLayout";
			this.dirLayout.RowCount = 2;
			this.dirLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.dirLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.dirLayout.Size = new System.Drawing.Size(156, 336);
			this.dirLayout.TabIndex = 0;
			// 
			// driveList
			// 
			this.driveList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.driveList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.driveList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.driveList.FormattingEnabled = true;
			this.driveList.Location = new System.Drawing.Point(3, 3);
			this.driveList.Name = "driveList";
			this.driveList.Size = new System.Drawing.Size(150, 27);
			this.driveList.TabIndex = 0;
			this.driveList.TabStop = false;
			this.driveList.VolumeLabel = true;
			this.driveList.SelectedIndexChanged += new System.EventHandler(this.driveList_SelectedIndexChanged);
			this.driveList.SizeChanged += new System.EventHandler(this.driveList_SizeChanged);
			// 
			// dirList
			// 
			this.dirList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dirList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dirList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.dirList.HorizontalExtent = 50;
			this.dirList.HorizontalScrollbar = true;
			this.dirList.Location = new System.Drawing.Point(3, 39);
			this.dirList.Name = "dirList";
			this.dirList.Size = new System.Drawing.Size(150, 294);
			this.dirList.TabIndex = 1;
			this.dirList.TabStop = false;
			this.dirList.SelectedIndexChanged += new System.EventHandler(this.dirList_SelectedIndexChanged);
			this.dirList.Change += new System.EventHandler(this.dirList_Change);
			// 
			// fileLayout
			// 
			this.fileLayout.ColumnCount = 3;
			this.fileLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fileLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.fileLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.fileLayout.Controls.Add(this.addAllMediaButton, 2, 1);
			this.fileLayout.Controls.Add(this.filelist, 0, 0);
			this.fileLayout.Controls.Add(this.addMediaButton, 1, 1);
			this.fileLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileLayout.Location = new System.Drawing.Point(0, 0);
			this.fileLayout.Margin = new System.Windows.Forms.Padding(0);
			this.fileLayout.Name = "fileLayout";
			this.fileLayout.RowCount = 2;
			this.fileLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fileLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.fileLayout.Size = new System.Drawing.Size(177, 336);
			this.fileLayout.TabIndex = 0;
			// 
			// addAllMediaButton
			// 
			this.addAllMediaButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.addAllMediaButton.BackColor = System.Drawing.Color.White;
			this.addAllMediaButton.CornerRadius = 10;
			this.addAllMediaButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addAllMediaButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.addAllMediaButton.GlossColor = System.Drawing.Color.Transparent;
			this.addAllMediaButton.Location = new System.Drawing.Point(139, 293);
			this.addAllMediaButton.Margin = new System.Windows.Forms.Padding(0);
			this.addAllMediaButton.Name = "addAllMediaButton";
			this.addAllMediaButton.Size = new System.Drawing.Size(36, 36);
			this.addAllMediaButton.TabIndex = 2;
			this.addAllMediaButton.Text = "#";
			this.addAllMediaButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.addAllMediaButton_MouseClick);
			// 
			// filelist
			// 
			this.filelist.Archive = true;
			this.filelist.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fileLayout.SetColumnSpan(this.filelist, 3);
			this.filelist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filelist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.filelist.Hidden = false;
			this.filelist.HorizontalScrollbar = true;
			this.filelist.Location = new System.Drawing.Point(3, 3);
			this.filelist.Name = "filelist";
			this.filelist.Normal = true;
			this.filelist.Pattern = "*.mp2;*.mp3;*.mid;*.midi;*.pcm;*.wav;*.ogg;*.oga;*.wma";
			this.filelist.ReadOnly = true;
			this.filelist.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.filelist.Size = new System.Drawing.Size(171, 280);
			this.filelist.System = true;
			this.filelist.TabIndex = 0;
			this.filelist.TabStop = false;
			this.filelist.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.filelist_MouseDoubleClick);
			// 
			// addMediaButton
			// 
			this.addMediaButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.addMediaButton.BackColor = System.Drawing.Color.White;
			this.addMediaButton.CornerRadius = 10;
			this.addMediaButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addMediaButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.addMediaButton.GlossColor = System.Drawing.Color.Transparent;
			this.addMediaButton.Location = new System.Drawing.Point(99, 293);
			this.addMediaButton.Margin = new System.Windows.Forms.Padding(0);
			this.addMediaButton.Name = "addMediaButton";
			this.addMediaButton.Size = new System.Drawing.Size(36, 36);
			this.addMediaButton.TabIndex = 1;
			this.addMediaButton.Text = "+";
			this.addMediaButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.addMediaButton_MouseClick);
			// 
			// filelistLabel
			// 
			this.filelistLabel.AutoSize = true;
			this.filelistLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.filelistLabel.Font = new System.Drawing.Font("Tahoma", 10F);
			this.filelistLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.filelistLabel.Location = new System.Drawing.Point(3, 0);
			this.filelistLabel.Name = "filelistLabel";
			this.filelistLabel.Size = new System.Drawing.Size(331, 24);
			this.filelistLabel.TabIndex = 2;
			this.filelistLabel.Text = "Filelist";
			this.filelistLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// playlistLayout
			// 
			this.playlistLayout.ColumnCount = 5;
			this.playlistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.playlistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.playlistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.playlistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.playlistLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.playlistLayout.Controls.Add(this.mediaMoveDownButton, 4, 2);
			this.playlistLayout.Controls.Add(this.mediaMoveUpButton, 3, 2);
			this.playlistLayout.Controls.Add(this.removeAllMediaButton, 2, 2);
			this.playlistLayout.Controls.Add(this.removeMediaButton, 1, 2);
			this.playlistLayout.Controls.Add(this.playlistLabel, 0, 0);
			this.playlistLayout.Controls.Add(this.playlist, 0, 1);
			this.playlistLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlistLayout.Location = new System.Drawing.Point(0, 0);
			this.playlistLayout.Name = "playlistLayout";
			this.playlistLayout.RowCount = 3;
			this.playlistLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.playlistLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.playlistLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.playlistLayout.Size = new System.Drawing.Size(387, 360);
			this.playlistLayout.TabIndex = 0;
			// 
			// mediaMoveDownButton
			// 
			this.mediaMoveDownButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.mediaMoveDownButton.BackColor = System.Drawing.Color.White;
			this.mediaMoveDownButton.CornerRadius = 10;
			this.mediaMoveDownButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mediaMoveDownButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.mediaMoveDownButton.GlossColor = System.Drawing.Color.Transparent;
			this.mediaMoveDownButton.Location = new System.Drawing.Point(349, 317);
			this.mediaMoveDownButton.Margin = new System.Windows.Forms.Padding(0);
			this.mediaMoveDownButton.Name = "mediaMoveDownButton";
			this.mediaMoveDownButton.Size = new System.Drawing.Size(36, 36);
			this.mediaMoveDownButton.TabIndex = 8;
			this.mediaMoveDownButton.Text = "v";
			// 
			// mediaMoveUpButton
			// 
			this.mediaMoveUpButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.mediaMoveUpButton.BackColor = System.Drawing.Color.White;
			this.mediaMoveUpButton.CornerRadius = 10;
			this.mediaMoveUpButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mediaMoveUpButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.mediaMoveUpButton.GlossColor = System.Drawing.Color.Transparent;
			this.mediaMoveUpButton.Location = new System.Drawing.Point(309, 317);
			this.mediaMoveUpButton.Margin = new System.Windows.Forms.Padding(0);
			this.mediaMoveUpButton.Name = "mediaMoveUpButton";
			this.mediaMoveUpButton.Size = new System.Drawing.Size(36, 36);
			this.mediaMoveUpButton.TabIndex = 7;
			this.mediaMoveUpButton.Text = "^";
			// 
			// removeAllMediaButton
			// 
			this.removeAllMediaButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.removeAllMediaButton.BackColor = System.Drawing.Color.White;
			this.removeAllMediaButton.CornerRadius = 10;
			this.removeAllMediaButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.removeAllMediaButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.removeAllMediaButton.GlossColor = System.Drawing.Color.Transparent;
			this.removeAllMediaButton.Location = new System.Drawing.Point(269, 317);
			this.removeAllMediaButton.Margin = new System.Windows.Forms.Padding(0);
			this.removeAllMediaButton.Name = "removeAllMediaButton";
			this.removeAllMediaButton.Size = new System.Drawing.Size(36, 36);
			this.removeAllMediaButton.TabIndex = 6;
			this.removeAllMediaButton.Text = "N";
			this.removeAllMediaButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.removeAllMediaButton_MouseClick);
			// 
			// removeMediaButton
			// 
			this.removeMediaButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.removeMediaButton.BackColor = System.Drawing.Color.White;
			this.removeMediaButton.CornerRadius = 10;
			this.removeMediaButton.Font = new System.Drawing.Font("Tahoma", 19.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.removeMediaButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.removeMediaButton.GlossColor = System.Drawing.Color.Transparent;
			this.removeMediaButton.Location = new System.Drawing.Point(229, 317);
			this.removeMediaButton.Margin = new System.Windows.Forms.Padding(0);
			this.removeMediaButton.Name = "removeMediaButton";
			this.removeMediaButton.Size = new System.Drawing.Size(36, 36);
			this.removeMediaButton.TabIndex = 5;
			this.removeMediaButton.Text = "-";
			this.removeMediaButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.removeMediaButton_MouseClick);
			this.mediaMoveUpButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mediaMoveUpButton_MouseClick);
			this.mediaMoveDownButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mediaMoveDownButton_MouseClick);
			// 
			// playlistLabel
			// 
			this.playlistLabel.AutoSize = true;
			this.playlistLayout.SetColumnSpan(this.playlistLabel, 5);
			this.playlistLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlistLabel.Font = new System.Drawing.Font("Tahoma", 10F);
			this.playlistLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.playlistLabel.Location = new System.Drawing.Point(3, 0);
			this.playlistLabel.Name = "playlistLabel";
			this.playlistLabel.Size = new System.Drawing.Size(381, 24);
			this.playlistLabel.TabIndex = 3;
			this.playlistLabel.Text = "Playlist";
			this.playlistLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// playlist
			// 
			this.playlist.AllowDrop = true;
			this.playlist.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.playlistLayout.SetColumnSpan(this.playlist, 5);
			this.playlist.Dock = System.Windows.Forms.DockStyle.Fill;
			this.playlist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.playlist.HorizontalScrollbar = true;
			this.playlist.ItemHeight = 18;
			this.playlist.Location = new System.Drawing.Point(3, 27);
			this.playlist.Name = "playlist";
			this.playlist.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.playlist.Size = new System.Drawing.Size(381, 280);
			this.playlist.TabIndex = 4;
			this.playlist.TabStop = false;
			this.playlist.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.playlist_MouseDoubleClick);
			// 
			// PlaylistPanel
			// 
			this.Controls.Add(this.playlistSpliter);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "PlaylistPanel";
			this.Size = new System.Drawing.Size(728, 360);
			this.playlistSpliter.Panel1.ResumeLayout(false);
			this.playlistSpliter.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.playlistSpliter)).EndInit();
			this.playlistSpliter.ResumeLayout(false);
			this.filelistLayout.ResumeLayout(false);
			this.filelistLayout.PerformLayout();
			this.filelistSpliter.Panel1.ResumeLayout(false);
			this.filelistSpliter.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.filelistSpliter)).EndInit();
			this.filelistSpliter.ResumeLayout(false);
			this.dirLayout.ResumeLayout(false);
			this.fileLayout.ResumeLayout(false);
			this.playlistLayout.ResumeLayout(false);
			this.playlistLayout.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private SplitContainer playlistSpliter;
		private TableLayoutPanel filelistLayout;
		private SplitContainer filelistSpliter;
		private TableLayoutPanel dirLayout;
		private DriveComboBox driveList;
		private DirListBox dirList;
		private TableLayoutPanel fileLayout;
		private FileListBox filelist;
		private Label filelistLabel;

		private TableLayoutPanel playlistLayout;
		private Label playlistLabel;
		private ListBox playlist;
		private JMButton addMediaButton;
		private JMButton addAllMediaButton;
		private JMButton mediaMoveDownButton;
		private JMButton mediaMoveUpButton;
		private JMButton removeAllMediaButton;
		private JMButton removeMediaButton;
	}
}
