namespace TalviBex
{
    using TalviBex.Controls;

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Resources;

    using BradaRex.Media;
    using TalviBex.Players;
    using TalviBex.Colors;
    using TalviBex.Settings;

    public class UI : Form
    {
        #region Style

        /// <summary>
        /// Glyph letters for the dingbat font that applyFont puts on the playback and system
        /// buttons. Each letter selects a glyph, not readable text.
        /// </summary>
        private const String PLAY = "P";
        private const String PAUSE = "p";
        private const String MAXIMIZE = "M";
        private const String NORMALIZE = "m";
        private const String NO_LOOP = "l";
        private const String LOOP = "L";
        private const String LOOP_ONE = "1";
        private const String SEQUENCE = "2";
        private const String SHUFFLE = "J";
        private const String RANDOM = "?";
        private const String VOLUME_MAX = "9";
        private const String VOLUME_HIGH = "8";
        private const String VOLUME_MID = "7";
        private const String VOLUME_LOW = "6";
        private const String VOLUME_MIN = "5";
        private const String LEFT_ONLY = "A";
        private const String LEFT = "B";
        private const String BALANCED = "C";
        private const String RIGHT = "D";
        private const String RIGHT_ONLY = "E";

        #endregion

        #region 字段

        private Coloration _color = Global.Instance.Coloration;
        private PlaybackKernel _kernel = Global.Instance.Kernel;
        private Font _dingfont = Global.Instance.DingbatFontGenerator.CreateFont(12F, FontStyle.Regular);
        /// <summary>
        /// Indexed by _setting.Calibration in applySetting, which must stay within 0..6.
        /// </summary>
        private readonly Decimal[] PROGRESS_CALIBRATION = new Decimal[] { 1, 2, 5, 10, 15, 20, 30 };
        private Setting _setting = Global.Instance.Setting;

        #endregion

        #region Control
        /// <summary>
        /// baseLayout columns are 36/fill/36 and rows 36/fill/48/36, holding the title, the active
        /// panel, the player row and the status row. In playerLayout, columns 8 and 10 start at
        /// width 0 and hold the hidden volume and balance sliders that the expand timers widen.
        /// Volume runs 0..100 and balance -100..100. The progress maximum starts at 0.1 until the
        /// media length arrives.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BradaRex.Mathematical.SpaceModels.LinearSpaceModel linearSpaceModel1 = new BradaRex.Mathematical.SpaceModels.LinearSpaceModel();
            BradaRex.Mathematical.SpaceModels.LinearSpaceModel linearSpaceModel2 = new BradaRex.Mathematical.SpaceModels.LinearSpaceModel();
            BradaRex.Mathematical.SpaceModels.LinearSpaceModel linearSpaceModel3 = new BradaRex.Mathematical.SpaceModels.LinearSpaceModel();
            this.resizeCorner = new System.Windows.Forms.PictureBox();
            this.titleBar = new System.Windows.Forms.Label();
            this.baseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.previousPanelButton = new TalviBex.Controls.JMButton();
            this.topLayout = new System.Windows.Forms.TableLayoutPanel();
            this.exitButton = new TalviBex.Controls.JMButton();
            this.maxButton = new TalviBex.Controls.JMButton();
            this.minButton = new TalviBex.Controls.JMButton();
            this.playerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.playbackBalance = new System.Windows.Forms.TickBar();
            this.sequenceSwitch = new TalviBex.Controls.JMButton();
            this.balanceButton = new TalviBex.Controls.JMButton();
            this.muteButton = new TalviBex.Controls.JMButton();
            this.loopSwitch = new TalviBex.Controls.JMButton();
            this.nextButton = new TalviBex.Controls.JMButton();
            this.stopButton = new TalviBex.Controls.JMButton();
            this.playButton = new TalviBex.Controls.JMButton();
            this.previousButton = new TalviBex.Controls.JMButton();
            this.playbackVolume = new System.Windows.Forms.TickBar();
            this.playbackProgress = new System.Windows.Forms.TickBar();
            this.nextPanelButton = new TalviBex.Controls.JMButton();
            this.statusLayout = new System.Windows.Forms.TableLayoutPanel();
            this.playbackLength = new System.Windows.Forms.Label();
            this.playbackPosition = new System.Windows.Forms.Label();
            this.message = new System.Windows.Forms.Label();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.playlistPanel = new TalviBex.Controls.PlaylistPanel();
            this.settingPanel = new TalviBex.Controls.SettingPanel();
            this.layoutTimer = new System.Windows.Forms.Timer(this.components);
            this.borderless = new System.Windows.Forms.BorderlessFormHelper(this.components);
            this.volumeExpandTimer = new System.Windows.Forms.Timer(this.components);
            this.balanceExpandTimer = new System.Windows.Forms.Timer(this.components);
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.duoPlayerPanel = new TalviBex.Controls.DuoPlayPanel();
            ((System.ComponentModel.ISupportInitialize)(this.resizeCorner)).BeginInit();
            this.baseLayout.SuspendLayout();
            this.topLayout.SuspendLayout();
            this.playerLayout.SuspendLayout();
            this.statusLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // resizeCorner
            // 
            this.resizeCorner.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.resizeCorner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resizeCorner.Location = new System.Drawing.Point(764, 444);
            this.resizeCorner.Margin = new System.Windows.Forms.Padding(0);
            this.resizeCorner.Name = "resizeCorner";
            this.resizeCorner.Size = new System.Drawing.Size(36, 36);
            this.resizeCorner.TabIndex = 1;
            this.resizeCorner.TabStop = false;
            this.resizeCorner.MouseDown += new System.Windows.Forms.MouseEventHandler(this.resizeCorner_MouseDown);
            this.resizeCorner.MouseUp += new System.Windows.Forms.MouseEventHandler(this.resizeCorner_MouseUp);
            // 
            // titleBar
            // 
            this.titleBar.AutoSize = true;
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleBar.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.titleBar.ForeColor = System.Drawing.Color.White;
            this.titleBar.Location = new System.Drawing.Point(3, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(614, 36);
            this.titleBar.TabIndex = 2;
            this.titleBar.Tag = "JMPlayer II - ";
            this.titleBar.Text = "JMPlayer II";
            this.titleBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // baseLayout
            // 
            this.baseLayout.BackColor = System.Drawing.Color.Transparent;
            this.baseLayout.ColumnCount = 3;
            this.baseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.baseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.baseLayout.Controls.Add(this.previousPanelButton, 0, 1);
            this.baseLayout.Controls.Add(this.topLayout, 1, 0);
            this.baseLayout.Controls.Add(this.resizeCorner, 2, 3);
            this.baseLayout.Controls.Add(this.playerLayout, 1, 2);
            this.baseLayout.Controls.Add(this.nextPanelButton, 2, 1);
            this.baseLayout.Controls.Add(this.statusLayout, 1, 3);
            this.baseLayout.Controls.Add(this.playlistPanel, 1, 1);
            this.baseLayout.Controls.Add(this.settingPanel, 2, 2);
            this.baseLayout.Controls.Add(this.duoPlayerPanel, 0, 2);
            this.baseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseLayout.Location = new System.Drawing.Point(0, 0);
            this.baseLayout.Name = "baseLayout";
            this.baseLayout.RowCount = 4;
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.baseLayout.Size = new System.Drawing.Size(800, 480);
            this.baseLayout.TabIndex = 0;
            // 
            // previousPanelButton
            // 
            this.previousPanelButton.BackColor = System.Drawing.Color.Transparent;
            this.previousPanelButton.CornerRadius = 6;
            this.previousPanelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previousPanelButton.Font = new System.Drawing.Font("Tahoma", 36F);
            this.previousPanelButton.ForeColor = System.Drawing.Color.White;
            this.previousPanelButton.GlossColor = System.Drawing.Color.Transparent;
            this.previousPanelButton.Location = new System.Drawing.Point(3, 39);
            this.previousPanelButton.Name = "previousPanelButton";
            this.previousPanelButton.Size = new System.Drawing.Size(30, 354);
            this.previousPanelButton.TabIndex = 5;
            this.previousPanelButton.TabStop = false;
            this.previousPanelButton.Text = "(";
            this.previousPanelButton.Click += new System.EventHandler(this.previousPanelButton_Click);
            // 
            // topLayout
            // 
            this.topLayout.ColumnCount = 4;
            this.topLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.topLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.topLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.topLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.topLayout.Controls.Add(this.exitButton, 3, 0);
            this.topLayout.Controls.Add(this.maxButton, 2, 0);
            this.topLayout.Controls.Add(this.titleBar, 0, 0);
            this.topLayout.Controls.Add(this.minButton, 1, 0);
            this.topLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topLayout.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.topLayout.Location = new System.Drawing.Point(36, 0);
            this.topLayout.Margin = new System.Windows.Forms.Padding(0);
            this.topLayout.Name = "topLayout";
            this.topLayout.RowCount = 1;
            this.topLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.topLayout.Size = new System.Drawing.Size(728, 36);
            this.topLayout.TabIndex = 0;
            // 
            // exitButton
            // 
            this.exitButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.exitButton.BackColor = System.Drawing.Color.Transparent;
            this.exitButton.CornerRadius = 8;
            this.exitButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.exitButton.ForeColor = System.Drawing.Color.White;
            this.exitButton.GlossColor = System.Drawing.Color.Transparent;
            this.exitButton.Location = new System.Drawing.Point(695, 3);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(30, 30);
            this.exitButton.TabIndex = 5;
            this.exitButton.TabStop = false;
            this.exitButton.Text = "X";
            // 
            // maxButton
            // 
            this.maxButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.maxButton.BackColor = System.Drawing.Color.Transparent;
            this.maxButton.CornerRadius = 8;
            this.maxButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.maxButton.ForeColor = System.Drawing.Color.White;
            this.maxButton.GlossColor = System.Drawing.Color.Transparent;
            this.maxButton.Location = new System.Drawing.Point(659, 3);
            this.maxButton.Name = "maxButton";
            this.maxButton.Size = new System.Drawing.Size(30, 30);
            this.maxButton.TabIndex = 4;
            this.maxButton.TabStop = false;
            this.maxButton.Text = "M";
            // 
            // minButton
            // 
            this.minButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.minButton.BackColor = System.Drawing.Color.Transparent;
            this.minButton.CornerRadius = 8;
            this.minButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.minButton.ForeColor = System.Drawing.Color.White;
            this.minButton.GlossColor = System.Drawing.Color.Transparent;
            this.minButton.Location = new System.Drawing.Point(623, 3);
            this.minButton.Name = "minButton";
            this.minButton.Size = new System.Drawing.Size(30, 30);
            this.minButton.TabIndex = 3;
            this.minButton.TabStop = false;
            this.minButton.Text = "_";
            // 
            // playerLayout
            // 
            this.playerLayout.ColumnCount = 11;
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.playerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.playerLayout.Controls.Add(this.playbackBalance, 10, 0);
            this.playerLayout.Controls.Add(this.sequenceSwitch, 6, 0);
            this.playerLayout.Controls.Add(this.balanceButton, 9, 0);
            this.playerLayout.Controls.Add(this.muteButton, 7, 0);
            this.playerLayout.Controls.Add(this.loopSwitch, 5, 0);
            this.playerLayout.Controls.Add(this.nextButton, 4, 0);
            this.playerLayout.Controls.Add(this.stopButton, 3, 0);
            this.playerLayout.Controls.Add(this.playButton, 2, 0);
            this.playerLayout.Controls.Add(this.previousButton, 1, 0);
            this.playerLayout.Controls.Add(this.playbackVolume, 8, 0);
            this.playerLayout.Controls.Add(this.playbackProgress, 0, 0);
            this.playerLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playerLayout.Location = new System.Drawing.Point(36, 396);
            this.playerLayout.Margin = new System.Windows.Forms.Padding(0);
            this.playerLayout.Name = "playerLayout";
            this.playerLayout.RowCount = 1;
            this.playerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.playerLayout.Size = new System.Drawing.Size(728, 48);
            this.playerLayout.TabIndex = 2;
            // 
            // playbackBalance
            // 
            this.playbackBalance.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.CalibrationColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.CalibrationFont = new System.Drawing.Font("Arial", 6F);
            this.playbackBalance.CalibrationNumber = BradaRex.UserControl.CalibrationNumberMode.Major;
            this.playbackBalance.CalibrationNumberColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.CalibrationRatio = 0.2D;
            this.playbackBalance.CalibrationWidth = 1.2F;
            this.playbackBalance.CausesValidation = false;
            this.playbackBalance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playbackBalance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.Location = new System.Drawing.Point(731, 3);
            this.playbackBalance.MajorCalibration = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.playbackBalance.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.playbackBalance.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.playbackBalance.MinorCalibration = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.playbackBalance.Name = "playbackBalance";
            this.playbackBalance.NeedleColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.NeedleRatio = 0.8D;
            this.playbackBalance.NeedleWidth = 2F;
            this.playbackBalance.RailColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackBalance.Size = new System.Drawing.Size(1, 42);
            this.playbackBalance.TabIndex = 15;
            this.playbackBalance.TabStop = false;
            this.playbackBalance.Text = " ";
            this.playbackBalance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.playbackBalance.ValueAlign = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            linearSpaceModel1.Maximum = 100D;
            linearSpaceModel1.Minimum = -100D;
            this.playbackBalance.ValueSpaceModel = linearSpaceModel1;
            this.playbackBalance.Visible = false;
            this.playbackBalance.ValueScrolling += new BradaRex.UserControl.ValueHandler(this.playbackBalance_ValueScrolling);
            this.playbackBalance.ValueChanged += new BradaRex.UserControl.ValueHandler(this.playbackBalance_ValueChanged);
            this.playbackBalance.MouseEnter += new System.EventHandler(this.playbackBalance_MouseEnter);
            this.playbackBalance.MouseLeave += new System.EventHandler(this.playbackBalance_MouseLeave);
            // 
            // sequenceSwitch
            // 
            this.sequenceSwitch.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sequenceSwitch.BackColor = System.Drawing.Color.Transparent;
            this.sequenceSwitch.CornerRadius = 8;
            this.sequenceSwitch.Font = new System.Drawing.Font("Tahoma", 16F);
            this.sequenceSwitch.ForeColor = System.Drawing.Color.White;
            this.sequenceSwitch.GlossColor = System.Drawing.Color.Transparent;
            this.sequenceSwitch.Location = new System.Drawing.Point(623, 9);
            this.sequenceSwitch.Name = "sequenceSwitch";
            this.sequenceSwitch.Size = new System.Drawing.Size(30, 30);
            this.sequenceSwitch.TabIndex = 14;
            this.sequenceSwitch.TabStop = false;
            this.sequenceSwitch.Text = "2";
            this.sequenceSwitch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sequenceSwitch_MouseClick);
            // 
            // balanceButton
            // 
            this.balanceButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.balanceButton.BackColor = System.Drawing.Color.Transparent;
            this.balanceButton.CornerRadius = 8;
            this.balanceButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.balanceButton.ForeColor = System.Drawing.Color.White;
            this.balanceButton.GlossColor = System.Drawing.Color.Transparent;
            this.balanceButton.Location = new System.Drawing.Point(695, 9);
            this.balanceButton.Name = "balanceButton";
            this.balanceButton.Size = new System.Drawing.Size(30, 30);
            this.balanceButton.TabIndex = 13;
            this.balanceButton.TabStop = false;
            this.balanceButton.Text = "C";
            this.balanceButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.balanceButton_MouseClick);
            this.balanceButton.MouseEnter += new System.EventHandler(this.balanceButton_MouseEnter);
            this.balanceButton.MouseLeave += new System.EventHandler(this.balanceButton_MouseLeave);
            // 
            // muteButton
            // 
            this.muteButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.muteButton.BackColor = System.Drawing.Color.Transparent;
            this.muteButton.CornerRadius = 8;
            this.muteButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.muteButton.ForeColor = System.Drawing.Color.White;
            this.muteButton.GlossColor = System.Drawing.Color.Transparent;
            this.muteButton.Location = new System.Drawing.Point(659, 9);
            this.muteButton.Name = "muteButton";
            this.muteButton.Size = new System.Drawing.Size(30, 30);
            this.muteButton.TabIndex = 12;
            this.muteButton.TabStop = false;
            this.muteButton.Text = "9";
            this.muteButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.muteButton_MouseClick);
            this.muteButton.MouseEnter += new System.EventHandler(this.muteButton_MouseEnter);
            this.muteButton.MouseLeave += new System.EventHandler(this.muteButton_MouseLeave);
            // 
            // loopSwitch
            // 
            this.loopSwitch.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loopSwitch.BackColor = System.Drawing.Color.Transparent;
            this.loopSwitch.CornerRadius = 8;
            this.loopSwitch.Font = new System.Drawing.Font("Tahoma", 16F);
            this.loopSwitch.ForeColor = System.Drawing.Color.White;
            this.loopSwitch.GlossColor = System.Drawing.Color.Transparent;
            this.loopSwitch.Location = new System.Drawing.Point(587, 9);
            this.loopSwitch.Name = "loopSwitch";
            this.loopSwitch.Size = new System.Drawing.Size(30, 30);
            this.loopSwitch.TabIndex = 11;
            this.loopSwitch.TabStop = false;
            this.loopSwitch.Text = "l";
            this.loopSwitch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.loopSwitch_MouseClick);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nextButton.BackColor = System.Drawing.Color.Transparent;
            this.nextButton.CornerRadius = 8;
            this.nextButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.nextButton.ForeColor = System.Drawing.Color.White;
            this.nextButton.GlossColor = System.Drawing.Color.Transparent;
            this.nextButton.Location = new System.Drawing.Point(551, 9);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(30, 30);
            this.nextButton.TabIndex = 10;
            this.nextButton.TabStop = false;
            this.nextButton.Text = ">";
            this.nextButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.nextButton_MouseClick);
            // 
            // stopButton
            // 
            this.stopButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.stopButton.BackColor = System.Drawing.Color.Transparent;
            this.stopButton.CornerRadius = 8;
            this.stopButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.stopButton.ForeColor = System.Drawing.Color.White;
            this.stopButton.GlossColor = System.Drawing.Color.Transparent;
            this.stopButton.Location = new System.Drawing.Point(515, 9);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(30, 30);
            this.stopButton.TabIndex = 9;
            this.stopButton.TabStop = false;
            this.stopButton.Text = "S";
            this.stopButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.stopButton_MouseClick);
            // 
            // playButton
            // 
            this.playButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.playButton.BackColor = System.Drawing.Color.Transparent;
            this.playButton.CornerRadius = 8;
            this.playButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.playButton.ForeColor = System.Drawing.Color.White;
            this.playButton.GlossColor = System.Drawing.Color.Transparent;
            this.playButton.Location = new System.Drawing.Point(479, 9);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(30, 30);
            this.playButton.TabIndex = 8;
            this.playButton.TabStop = false;
            this.playButton.Text = "P";
            this.playButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.playButton_MouseClick);
            // 
            // previousButton
            // 
            this.previousButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.previousButton.BackColor = System.Drawing.Color.Transparent;
            this.previousButton.CornerRadius = 8;
            this.previousButton.Font = new System.Drawing.Font("Tahoma", 16F);
            this.previousButton.ForeColor = System.Drawing.Color.White;
            this.previousButton.GlossColor = System.Drawing.Color.Transparent;
            this.previousButton.Location = new System.Drawing.Point(443, 9);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(30, 30);
            this.previousButton.TabIndex = 7;
            this.previousButton.TabStop = false;
            this.previousButton.Text = "<";
            this.previousButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.previousButton_MouseClick);
            // 
            // playbackVolume
            // 
            this.playbackVolume.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.CalibrationColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.CalibrationFont = new System.Drawing.Font("Arial", 6F);
            this.playbackVolume.CalibrationNumber = BradaRex.UserControl.CalibrationNumberMode.Major;
            this.playbackVolume.CalibrationNumberColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.CalibrationRatio = 0.2D;
            this.playbackVolume.CalibrationWidth = 1.2F;
            this.playbackVolume.CausesValidation = false;
            this.playbackVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playbackVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.Location = new System.Drawing.Point(695, 3);
            this.playbackVolume.MajorCalibration = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.playbackVolume.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.playbackVolume.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.playbackVolume.MinorCalibration = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.playbackVolume.Name = "playbackVolume";
            this.playbackVolume.NeedleColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.NeedleRatio = 0.8D;
            this.playbackVolume.NeedleWidth = 2F;
            this.playbackVolume.RailColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackVolume.Size = new System.Drawing.Size(1, 42);
            this.playbackVolume.TabIndex = 2;
            this.playbackVolume.TabStop = false;
            this.playbackVolume.Text = " ";
            this.playbackVolume.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.playbackVolume.ValueAlign = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            linearSpaceModel2.Maximum = 100D;
            linearSpaceModel2.Minimum = 0D;
            this.playbackVolume.ValueSpaceModel = linearSpaceModel2;
            this.playbackVolume.Visible = false;
            this.playbackVolume.ValueScrolling += new BradaRex.UserControl.ValueHandler(this.playbackVolume_ValueScrolling);
            this.playbackVolume.ValueChanged += new BradaRex.UserControl.ValueHandler(this.playbackVolume_ValueChanged);
            this.playbackVolume.MouseEnter += new System.EventHandler(this.playbackVolume_MouseEnter);
            this.playbackVolume.MouseLeave += new System.EventHandler(this.playbackVolume_MouseLeave);
            // 
            // playbackProgress
            // 
            this.playbackProgress.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.CalibrationColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.CalibrationFont = new System.Drawing.Font("Arial", 6F);
            this.playbackProgress.CalibrationNumber = BradaRex.UserControl.CalibrationNumberMode.Major;
            this.playbackProgress.CalibrationNumberColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.CalibrationRatio = 0.3D;
            this.playbackProgress.CalibrationWidth = 1.2F;
            this.playbackProgress.CausesValidation = false;
            this.playbackProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playbackProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.Location = new System.Drawing.Point(3, 3);
            this.playbackProgress.MajorCalibration = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.playbackProgress.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.playbackProgress.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.playbackProgress.MinorCalibration = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.playbackProgress.Name = "playbackProgress";
            this.playbackProgress.NeedleColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.NeedleRatio = 0.8D;
            this.playbackProgress.NeedleWidth = 2F;
            this.playbackProgress.RailColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.playbackProgress.Size = new System.Drawing.Size(434, 42);
            this.playbackProgress.TabIndex = 0;
            this.playbackProgress.TabStop = false;
            this.playbackProgress.Text = " ";
            this.playbackProgress.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.playbackProgress.ValueAlign = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            linearSpaceModel3.Maximum = 0.1D;
            linearSpaceModel3.Minimum = 0D;
            this.playbackProgress.ValueSpaceModel = linearSpaceModel3;
            this.playbackProgress.ValueScrolled += new BradaRex.UserControl.ValueHandler(this.playbackProgress_ValueScrolled);
            // 
            // nextPanelButton
            // 
            this.nextPanelButton.BackColor = System.Drawing.Color.Transparent;
            this.nextPanelButton.CornerRadius = 6;
            this.nextPanelButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextPanelButton.Font = new System.Drawing.Font("Tahoma", 36F);
            this.nextPanelButton.ForeColor = System.Drawing.Color.White;
            this.nextPanelButton.GlossColor = System.Drawing.Color.Transparent;
            this.nextPanelButton.Location = new System.Drawing.Point(767, 39);
            this.nextPanelButton.Name = "nextPanelButton";
            this.nextPanelButton.Size = new System.Drawing.Size(30, 354);
            this.nextPanelButton.TabIndex = 4;
            this.nextPanelButton.TabStop = false;
            this.nextPanelButton.Text = ")";
            this.nextPanelButton.Click += new System.EventHandler(this.nextPanelButton_Click);
            // 
            // statusLayout
            // 
            this.statusLayout.ColumnCount = 3;
            this.statusLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.statusLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.statusLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.statusLayout.Controls.Add(this.playbackLength, 2, 0);
            this.statusLayout.Controls.Add(this.playbackPosition, 1, 0);
            this.statusLayout.Controls.Add(this.message, 0, 0);
            this.statusLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLayout.ForeColor = System.Drawing.Color.White;
            this.statusLayout.Location = new System.Drawing.Point(36, 444);
            this.statusLayout.Margin = new System.Windows.Forms.Padding(0);
            this.statusLayout.Name = "statusLayout";
            this.statusLayout.RowCount = 1;
            this.statusLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.statusLayout.Size = new System.Drawing.Size(728, 36);
            this.statusLayout.TabIndex = 6;
            // 
            // playbackLength
            // 
            this.playbackLength.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.playbackLength.AutoSize = true;
            this.playbackLength.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.playbackLength.ForeColor = System.Drawing.Color.White;
            this.playbackLength.Location = new System.Drawing.Point(660, 0);
            this.playbackLength.Name = "playbackLength";
            this.playbackLength.Size = new System.Drawing.Size(65, 21);
            this.playbackLength.TabIndex = 0;
            this.playbackLength.Text = "0:00.0";
            // 
            // playbackPosition
            // 
            this.playbackPosition.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.playbackPosition.AutoSize = true;
            this.playbackPosition.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.playbackPosition.ForeColor = System.Drawing.Color.White;
            this.playbackPosition.Location = new System.Drawing.Point(589, 0);
            this.playbackPosition.Name = "playbackPosition";
            this.playbackPosition.Size = new System.Drawing.Size(65, 21);
            this.playbackPosition.TabIndex = 1;
            this.playbackPosition.Text = "0:00.0";
            // 
            // message
            // 
            this.message.AutoSize = true;
            this.message.Font = new System.Drawing.Font("Tahoma", 10F);
            this.message.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.message.Location = new System.Drawing.Point(3, 0);
            this.message.Name = "message";
            this.message.Size = new System.Drawing.Size(61, 21);
            this.message.TabIndex = 2;
            this.message.Text = "Ready.";
            // 
            // playlistPanel
            // 
            this.playlistPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playlistPanel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.playlistPanel.Location = new System.Drawing.Point(36, 36);
            this.playlistPanel.Margin = new System.Windows.Forms.Padding(0);
            this.playlistPanel.Name = "playlistPanel";
            this.playlistPanel.Size = new System.Drawing.Size(728, 360);
            this.playlistPanel.TabIndex = 9;
            // 
            // settingPanel
            // 
            this.settingPanel.AutoScroll = true;
            this.settingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingPanel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.settingPanel.ForeColor = System.Drawing.Color.White;
            this.settingPanel.Location = new System.Drawing.Point(767, 400);
            this.settingPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.settingPanel.Name = "settingPanel";
            this.settingPanel.Size = new System.Drawing.Size(30, 40);
            this.settingPanel.TabIndex = 10;
            this.settingPanel.Visible = false;
            // 
            // layoutTimer
            // 
            this.layoutTimer.Interval = 200;
            this.layoutTimer.Tick += new System.EventHandler(this.layoutTimer_Tick);
            // 
            // borderless
            // 
            this.borderless.CloseButton = this.exitButton;
            this.borderless.ContainerControl = this;
            this.borderless.MaximizeButton = this.maxButton;
            this.borderless.MinimizeButton = this.minButton;
            this.borderless.ResizeArea = this.resizeCorner;
            this.borderless.TitleBar = this.titleBar;
            this.borderless.TitleTextBinding = true;
            // 
            // volumeExpandTimer
            // 
            this.volumeExpandTimer.Interval = 1000;
            this.volumeExpandTimer.Tick += new System.EventHandler(this.volumeExpandTimer_Tick);
            // 
            // balanceExpandTimer
            // 
            this.balanceExpandTimer.Interval = 1000;
            this.balanceExpandTimer.Tick += new System.EventHandler(this.balanceExpandTimer_Tick);
            // 
            // duoPlayerPanel
            // 
            this.duoPlayerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.duoPlayerPanel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.duoPlayerPanel.Location = new System.Drawing.Point(3, 400);
            this.duoPlayerPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.duoPlayerPanel.Name = "duoPlayerPanel";
            this.duoPlayerPanel.Size = new System.Drawing.Size(30, 40);
            this.duoPlayerPanel.TabIndex = 11;
            this.duoPlayerPanel.Visible = false;
            // 
            // UI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(237)))));
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.baseLayout);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(800, 480);
            this.Name = "UI";
            this.Text = "JMPlayer II";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(237)))));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UI_FormClosing);
            this.Load += new System.EventHandler(this.UI_Load);
            this.SizeChanged += new System.EventHandler(this.UI_SizeChanged);
            this.trayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UI_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.resizeCorner)).EndInit();
            this.baseLayout.ResumeLayout(false);
            this.topLayout.ResumeLayout(false);
            this.topLayout.PerformLayout();
            this.playerLayout.ResumeLayout(false);
            this.statusLayout.ResumeLayout(false);
            this.statusLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private BorderlessFormHelper borderless;
        private NotifyIcon trayIcon;
        private TableLayoutPanel baseLayout;
        private TableLayoutPanel topLayout;
        private PictureBox resizeCorner;
        private TableLayoutPanel playerLayout;
        private TickBar playbackProgress;
        private Label titleBar;
        private TickBar playbackVolume;
        private JMButton minButton;
        private JMButton exitButton;
        private JMButton maxButton;
        private JMButton nextButton;
        private JMButton stopButton;
        private JMButton playButton;
        private JMButton previousButton;
        private JMButton nextPanelButton;
        private JMButton previousPanelButton;
        private TableLayoutPanel statusLayout;
        private Label playbackLength;
        private Label playbackPosition;
        private Label message;
        private ToolTip tooltip;
        private PlaylistPanel playlistPanel;
        private SettingPanel settingPanel;
        private Timer layoutTimer;
        private JMButton balanceButton;
        private JMButton muteButton;
        private JMButton loopSwitch;
        private JMButton sequenceSwitch;
        private TickBar playbackBalance;
        private Timer volumeExpandTimer;
        private Timer balanceExpandTimer;
        private DuoPlayPanel duoPlayerPanel;
        #endregion

        #region 初始化
        /// <summary>编辑面板数组。</summary>
        private Control[] _panels;
        /// <summary>编辑排列模型。</summary>
        private TableLayoutPanelCellPosition[] _panelCell;
        /// <summary>系统按钮数组。</summary>
        private JMButton[] _systemButtons;
        /// <summary>播放控制按钮数组。</summary>
        private JMButton[] _playbackButtons;
        /// <summary>切换按钮。</summary>
        private JMButton[] _switchButtons;
        /// <summary>调参跳。</summary>
        private TickBar[] _tickBars;
        /// <summary>状态卷标。</summary>
        private Control[] _statusLabels;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void applyFont()
        {
            foreach (JMButton button in _playbackButtons) button.Font = _dingfont;
            foreach (JMButton button in _systemButtons) button.Font = _dingfont;
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Order matters. The control arrays must exist before applyFont, applySetting and Refresh
        /// walk them, and the overridden Refresh builds the background brushes before the first
        /// paint.
        /// </summary>
        public UI()
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            initControlArray();
            initEventHandler();
            applyFont();
            applySetting();
            Refresh();
        }

        private void initEventHandler()
        {
            _kernel.MediaLoaded += _kernel_MediaChanged;
            _kernel.StatusChanged += _kernel_StatusChanged;
            _kernel.PlaybackProgressChanged += _kernel_PlaybackProgressChanged;
            _kernel.PlaybackCompleted += _kernel_PlaybackCompleted;
            _kernel.Error += _kernel_Error;
        }

        private void initControlArray()
        {
            _panels = new Control[] { playlistPanel, settingPanel, duoPlayerPanel };
            // Paired by index with the rotation in switchPanel. Slot 0, cell (1, 1), is the main
            // area and receives the current panel; the other two panels go to the small cells.
            _panelCell = new TableLayoutPanelCellPosition[] { new TableLayoutPanelCellPosition(1, 1), new TableLayoutPanelCellPosition(2, 2), new TableLayoutPanelCellPosition(0, 2) };
            _systemButtons = new JMButton[] { minButton, maxButton, exitButton };
            _playbackButtons = new JMButton[] { previousButton, playButton, stopButton, nextButton, loopSwitch, sequenceSwitch, muteButton, balanceButton };
            _switchButtons = new JMButton[] { previousPanelButton, nextPanelButton };
            _tickBars = new TickBar[] { playbackProgress, playbackVolume, playbackBalance };
            _statusLabels = new Control[] { message, playbackPosition, playbackLength };
        }
        #endregion

        #region 加载与记忆
        private void UI_Load(object sender, EventArgs e)
        {
            // Restores the saved bounds on Load rather than in the constructor.
            applyLastLayout();
        }

        private void applyLastLayout()
        {
            if (_setting.RememberLayout)
            {
                this.Location = _setting.Position;
                this.WindowState = _setting.WindowState;
                this.Size = _setting.Size;
            }
        }

        private void applySetting()
        {
            _color.Primary = Color.FromArgb(_setting.PrimaryColor);
            _color.Secondary = Color.FromArgb(_setting.SecondaryColor);
            // Throws IndexOutOfRangeException if the stored index leaves 0..6.
            playbackProgress.MinorCalibration = PROGRESS_CALIBRATION[_setting.Calibration];
            changeLoop(_setting.Loop);
            changeSequence(_setting.Sequence);
            // Settings keep volume as 0..1 and balance as -1..1. The sliders work in percent, so
            // 0.75 becomes 75.
            playbackVolume.Value = (Decimal)_setting.Volumn * 100;
            playbackBalance.Value = (Decimal)_setting.Balance * 100;
            // Only panels implementing ISubPanel carry settings.
            foreach (Control panel in _panels)
                if (panel is ISubPanel) (panel as ISubPanel).LoadSetting();
        }

        private void UI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes the current state into _setting first, then persists it.
            saveSetting();
            Global.Instance.storeSetting();
        }

        private void saveSetting()
        {
            _setting.Loop = _kernel.Loop;
            _setting.Sequence = _kernel.Sequence;
            _setting.Volumn = _kernel.Volume;
            _setting.Balance = _kernel.Balance;
            _setting.Position = Location;
            _setting.Size = Size;
            // A minimized state is stored as Normal, so the next start does not open minimized.
            _setting.WindowState = WindowState == FormWindowState.Minimized ? FormWindowState.Normal : WindowState;
            foreach (Control panel in _panels)
                if (panel is ISubPanel) (panel as ISubPanel).SaveSetting();
        }
        #endregion

        #region 按钮
        private void previousPanelButton_Click(object sender, EventArgs e)
        {
            switchPanel(false);
        }

        private void nextPanelButton_Click(object sender, EventArgs e)
        {
            switchPanel(true);
        }

        private int _currentPanelIndex;
        private void switchPanel(Boolean next)
        {
            Int32 length = _panels.Length;
            foreach (Control panel in _panels)
            {
                panel.Visible = false;
                // Every panel saves before the rotation, including ones already hidden.
                if (panel is ISubPanel) (panel as ISubPanel).SaveSetting();
            }
            // Adding length keeps the operand positive, since C# % keeps the sign of the dividend.
            // From 0, going back gives (0 + 3 - 1) % 3 = 2.
            _currentPanelIndex = (_currentPanelIndex + length + (next ? 1 : (-1))) % length;
            // Rotates the panels through _panelCell, so the current one lands in cell (1, 1).
            for (int i = 0; i < length; i++) baseLayout.SetCellPosition(_panels[(_currentPanelIndex + i) % length], _panelCell[i]);
            _panels[_currentPanelIndex].Visible = true;
            _panels[_currentPanelIndex].Dock = DockStyle.Fill;
            Refresh();
        }
        #endregion

        #region 外层

        private Brush _backBrush;
        private Brush _glossBrush;

        private void UI_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
                maxButton.Text = NORMALIZE;
            else if (WindowState == System.Windows.Forms.FormWindowState.Normal)
                maxButton.Text = MAXIMIZE;
            // The !trayIcon.Visible guard stops later SizeChanged events from hiding the window
            // again while it is minimized.
            if (WindowState == System.Windows.Forms.FormWindowState.Minimized && _setting.MinimizeToTray && !trayIcon.Visible)
            {
                // Minimized to the tray: the window hides behind an icon of its own, until a
                // click on the icon brings it back.
                trayIcon.Icon = Icon;
                trayIcon.Text = Text;
                trayIcon.Visible = true;
                Hide();
            }
            // The gradients follow ClientRectangle, so they are rebuilt on every size change. This
            // is skipped while minimized, when the client area has no usable size.
            if (WindowState != System.Windows.Forms.FormWindowState.Minimized)
            {
                _backBrush = _color.GetBackgroundGradient(this.ClientRectangle);
                _glossBrush = _color.GetGlossGradient(this.ClientRectangle);
            }
        }

        private void trayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Hiding the icon lets the next minimize go to the tray again.
            Show();
            WindowState = FormWindowState.Normal;
            trayIcon.Visible = false;
        }

        private void resizeCorner_MouseDown(object sender, MouseEventArgs e)
        {
            // Layout stays suspended during a corner drag, and layoutTimer applies it at most
            // every 200 ms.
            baseLayout.SuspendLayout();
            layoutTimer.Start();
        }

        private void resizeCorner_MouseUp(object sender, MouseEventArgs e)
        {
            layoutTimer.Stop();
            baseLayout.ResumeLayout();
            Refresh();
        }

        private void layoutTimer_Tick(object sender, EventArgs e)
        {
            // Resume performs the pending layout, then suspends again. Exactly one suspension
            // stays open until MouseUp resumes it.
            baseLayout.ResumeLayout();
            baseLayout.SuspendLayout();
        }

        public override void Refresh()
        {
            // Every Refresh re-applies the settings and colours, including the panels'
            // LoadSetting.
            this.applySetting();
            changeColor();
            base.Refresh();
        }

        private void changeColor()
        {
            foreach (Control panel in _panels)
                if (panel is ISubPanel) (panel as ISubPanel).ApplyColor();
            foreach (JMButton button in _systemButtons)
            {
                button.BackColor = button.GlossColor = _color.PrimaryTranslucentBackground;
                button.ForeColor = _color.Primary;
            }
            foreach (JMButton button in _playbackButtons)
            {
                button.BackColor = button.GlossColor = _color.SecondaryTranslucentBackground;
                button.ForeColor = _color.Secondary;
            }
            foreach (JMButton button in _switchButtons)
            {
                button.BackColor = Color.Transparent;
                button.ForeColor = _color.MixedInBright;
                button.GlossColor = _color.BrightTranslucentBackground;
            }
            foreach (TickBar bar in _tickBars)
            {
                bar.RailColor = _color.SecondaryInDark;
                bar.BarColor = _color.Mixed;
                bar.CalibrationColor = _color.MixedInDark;
            }
            foreach (Control label in _statusLabels) label.ForeColor = _color.SecondaryText;
            _backBrush = _color.GetBackgroundGradient(this.ClientRectangle);
            _glossBrush = _color.GetGlossGradient(this.ClientRectangle);
            titleBar.ForeColor = _color.PrimaryText;
            Icon = _color.GetIcon();
        }

        /// <summary>
        /// Anything left outside the rounded rectangle shows the form's BackColor. That colour
        /// equals TransparencyKey, so those areas become see-through and the window looks rounded.
        /// </summary>
        private void UI_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Rectangle rect = this.ClientRectangle;
            rect.Offset(-1, -1);
            BradaRex.ExtensionMethod.Graphics.DrawRoundedRect.FillRoundedRectangle(e.Graphics, _backBrush, rect, 30);
            BradaRex.ExtensionMethod.Graphics.DrawRoundedRect.FillRoundedRectangle(e.Graphics, _glossBrush, rect, 30);
        }
        #endregion

        #region 播放
        private void _kernel_PlaybackProgressChanged(object sender, float value)
        {
            playbackProgress.Value = (Decimal)value;
            // Formats the bar's value, not the raw event value.
            playbackPosition.Text = dec2time(playbackProgress.Value);
        }

        private void _kernel_PlaybackCompleted(object sender, EventArgs e)
        {
        }

        private void _kernel_Error(object sender, int ID, string msg)
        {
            message.Text = msg;
        }

        private void _kernel_MediaChanged(object sender, String data)
        {
            // Tag holds the title prefix set in InitializeComponent.
            titleBar.Text = titleBar.Tag.ToString() + System.IO.Path.GetFileNameWithoutExtension(data);
            // dec2time treats this value as seconds.
            playbackProgress.Maximum = (Decimal)_kernel.Length;
            playbackLength.Text = dec2time(playbackProgress.Maximum);
        }

        private void _kernel_StatusChanged(object sender, PlayerStatus status, PlayerStatus last)
        {
            switch (status)
            {
                case PlayerStatus.Stopped:
                case PlayerStatus.Paused:
                    playButton.Text = PLAY;
                    break;
                case PlayerStatus.Playing:
                    playButton.Text = PAUSE;
                    break;
            }
            // Other statuses leave the play glyph unchanged. The message shows the enum name.
            message.Text = status.ToString();
        }

        private void playButton_MouseClick(object sender, MouseEventArgs e)
        {
            switch (_kernel.Status)
            {
                case PlayerStatus.NoMedia:
                    // Plays only if loading the default succeeded.
                    if (_kernel.LoadDefault()) _kernel.Play();
                    break;
                case PlayerStatus.Stopped:
                case PlayerStatus.Paused:
                    _kernel.Play();
                    break;
                case PlayerStatus.Playing:
                    _kernel.Pause();
                    break;
            }
        }

        private void stopButton_MouseClick(object sender, MouseEventArgs e)
        {
            _kernel.Stop();
        }

        private void previousButton_MouseClick(object sender, MouseEventArgs e)
        {
            _kernel.Previous();
        }

        private void nextButton_MouseClick(object sender, MouseEventArgs e)
        {
            _kernel.Next();
        }

        private void playbackProgress_ValueScrolled(Decimal value)
        {
            _kernel.Position = (float)value;
        }

        private String dec2time(Decimal dec)
        {
            // The casts truncate toward zero. 3725.4 gives 1, 2, 5 and 4, shown as "1:02:05.4";
            // 75.3 gives "1:15.3".
            Int32 hour = (Int32)(dec / 3600), min = (Int32)(dec / 60 % 60), sec = (Int32)(dec % 60), deci = (Int32)(dec * 10 % 10);
            if (hour == 0)
                return String.Format("{0}:{1:00}.{2}", min, sec, deci);
            return String.Format("{0}:{1:00}:{2:00}.{3}", hour, min, sec, deci);
        }
        #endregion

        #region 平衡控制

        #region 事件处理

        private void playbackBalance_ValueScrolling(Decimal value)
        {
            // Stopped so the slider does not collapse while it is being dragged.
            balanceExpandTimer.Stop();
            changeBalance(value);
        }

        private void playbackBalance_ValueChanged(Decimal value)
        {
            changeBalance(value);
        }

        private void changeBalance(Decimal balance)
        {
            // The slider runs -100..100 and the kernel -1..1, so -50 becomes -0.5. The value is
            // written to _setting at once, so it is kept even before closing.
            _kernel.Balance = (Single)(balance / 100);
            _setting.Balance = _kernel.Balance;
            if (balance < 0)
            {
                if (balance <= -100)
                    balanceButton.Text = LEFT_ONLY;
                else
                    balanceButton.Text = LEFT;
            }
            else if (balance > 0)
            {
                if (balance >= 100)
                    balanceButton.Text = RIGHT_ONLY;
                else
                    balanceButton.Text = RIGHT;
            }
            else
                balanceButton.Text = BALANCED;
        }

        private void balanceButton_MouseEnter(object sender, EventArgs e)
        {
            balanceExpandTimer.Start();
        }

        private void balanceButton_MouseLeave(object sender, EventArgs e)
        {
            balanceExpandTimer.Stop();
        }

        private void balanceExpandTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot: each 1 s hover toggles the slider once.
            balanceExpandTimer.Stop();
            if (playbackBalance.Visible)
            {
                playbackBalance.Visible = false;
                // Column 10 holds playbackBalance in playerLayout. Moving the control means
                // changing this index.
                playerLayout.ColumnStyles[10].Width = 0;
            }
            else
            {
                playbackBalance.Visible = true;
                playerLayout.ColumnStyles[10].Width = 120;
            }
        }

        private void playbackBalance_MouseEnter(object sender, EventArgs e)
        {
            balanceExpandTimer.Stop();
        }

        private void playbackBalance_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the slider restarts the timer, so the slider collapses 1 s later unless the
            // pointer returns.
            balanceExpandTimer.Start();
        }

        private Decimal _lastBalance;

        private void balanceButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Toggles between centre and the last off-centre value. _lastBalance starts at 0, so a
            // first click at centre changes nothing.
            if (playbackBalance.Value == 0)
                playbackBalance.Value = _lastBalance;
            else
            {
                _lastBalance = playbackBalance.Value;
                playbackBalance.Value = 0;
            }
        }
        #endregion

        #endregion

        #region 音量控制

        #region 事件处理

        private void playbackVolume_ValueScrolling(Decimal value)
        {
            volumeExpandTimer.Stop();
            changeVolume(value);
        }

        private void playbackVolume_ValueChanged(Decimal value)
        {
            changeVolume(value);
        }

        private void changeVolume(Decimal value)
        {
            // The slider runs 0..100 and the kernel 0..1.
            _kernel.Volume = (Single)(value / 100);
            _setting.Volumn = _kernel.Volume;
            // The ends are checked first, so 0 and 100 get their own glyphs. 50 falls through to
            // the middle one.
            if (value <= 0)
                muteButton.Text = VOLUME_MIN;
            else if (value >= 100)
                muteButton.Text = VOLUME_MAX;
            else if (value <= 33)
                muteButton.Text = VOLUME_LOW;
            else if (value >= 66)
                muteButton.Text = VOLUME_HIGH;
            else
                muteButton.Text = VOLUME_MID;
        }

        private void muteButton_MouseEnter(object sender, EventArgs e)
        {
            volumeExpandTimer.Start();
        }

        private void muteButton_MouseLeave(object sender, EventArgs e)
        {
            volumeExpandTimer.Stop();
        }

        private void volumeExpandTimer_Tick(object sender, EventArgs e)
        {
            volumeExpandTimer.Stop();
            if (playbackVolume.Visible)
            {
                playbackVolume.Visible = false;
                // Column 8 holds playbackVolume in playerLayout.
                playerLayout.ColumnStyles[8].Width = 0;
            }
            else
            {
                playbackVolume.Visible = true;
                playerLayout.ColumnStyles[8].Width = 120;
            }
        }

        private void playbackVolume_MouseEnter(object sender, EventArgs e)
        {
            volumeExpandTimer.Stop();
        }

        private void playbackVolume_MouseLeave(object sender, EventArgs e)
        {
            volumeExpandTimer.Start();
        }

        private Decimal _lastVolume = 100;

        private void muteButton_MouseClick(object sender, MouseEventArgs e)
        {
            // _lastVolume starts at 100, so unmuting a volume saved as 0 restores full volume.
            if (playbackVolume.Value == 0)
                playbackVolume.Value = _lastVolume;
            else
            {
                _lastVolume = playbackVolume.Value;
                playbackVolume.Value = 0;
            }
        }
        #endregion

        #endregion

        #region 播放模式

        #region 循环切换
        /// <summary>
        /// Indexed by (Int32)LoopMode, so the order must match the enum values of NoLoop, LoopOne
        /// and Loop.
        /// </summary>
        private readonly String[] LOOP_TABLE = new String[] { NO_LOOP, LOOP_ONE, LOOP };

        private void loopSwitch_MouseClick(object sender, MouseEventArgs e)
        {
            // Cycles NoLoop, LoopOne, Loop and back.
            switch (_kernel.Loop)
            {
                case LoopMode.NoLoop:
                    changeLoop(LoopMode.LoopOne);
                    break;
                case LoopMode.LoopOne:
                    changeLoop(LoopMode.Loop);
                    break;
                case LoopMode.Loop:
                    changeLoop(LoopMode.NoLoop);
                    break;
            }
        }

        private void changeLoop(LoopMode mode)
        {
            _kernel.Loop = mode;
            _setting.Loop = mode;
            loopSwitch.Text = LOOP_TABLE[(Int32)mode];
        }
        #endregion

        #region 次序切换

        /// <summary>
        /// Indexed by (Int32)SequenceMode, so the order must match Normal, Shuffle and Random.
        /// </summary>
        private readonly String[] SEQUENCE_TABLE = new String[] { SEQUENCE, SHUFFLE, RANDOM };

        private void sequenceSwitch_MouseClick(object sender, MouseEventArgs e)
        {
            switch (_kernel.Sequence)
            {
                case SequenceMode.Normal:
                    changeSequence(SequenceMode.Shuffle);
                    break;
                case SequenceMode.Shuffle:
                    changeSequence(SequenceMode.Random);
                    break;
                case SequenceMode.Random:
                    changeSequence(SequenceMode.Normal);
                    break;
            }
        }

        private void changeSequence(SequenceMode mode)
        {
            _kernel.Sequence = mode;
            _setting.Sequence = mode;
            sequenceSwitch.Text = SEQUENCE_TABLE[(Int32)mode];
        }
        #endregion

        #endregion

    }
}
