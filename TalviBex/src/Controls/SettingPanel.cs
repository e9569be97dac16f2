/*
 * Shows and edits the application's settings, holding the shared Coloration and Setting objects
 * from Global.Instance. Construction builds the controls and then collects the four group boxes
 * that ApplyColor themes. LoadSetting copies setting values into the controls and SaveSetting
 * copies them back. The change handlers also write to the setting as soon as a control changes, so
 * edits take effect without SaveSetting. The colour buttons and the calibration list store their
 * result in the setting and repaint the parent form, and the speed bar also passes its value to
 * the kernel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalviBex.Colors;
using TalviBex.Settings;
using BradaRex.Mathematical.SpaceModels;

namespace TalviBex.Controls
{
    /// <summary>
    /// 設定パネルです。不必要なthisを用いない設計指針だったけど、メインメソッド以外はまとめたら見にくくなるのでしぶしぶthis付けてます。
    /// </summary>
    public class SettingPanel : UserControl, ISubPanel
    {
        /// <summary>
        /// カラーセットを参照します。このスコープではreadonlyのようなものです。
        /// </summary>
        private Coloration _color = Global.Instance.Coloration;

        /// <summary>
        /// 設定を参照します。このスコープではreadonlyのようなものです。
        /// </summary>
        private Setting _setting = Global.Instance.Setting;

        /// <summary>
        /// このパネルにある全てのグループボックスです。
        /// </summary>
        private Control[] _groupBoxes;
        
        /// <summary>
        /// Leaves the controls at their designer defaults, such as speed 1.0 and white text; stored
        /// values and theme colours appear only after LoadSetting and ApplyColor run.
        /// </summary>
        public SettingPanel()
        {
            // The designer must build the controls first; initBoxes stores references to the group
            // boxes it creates, and they would still be null before this call.
            this.InitializeComponent();
            this.initBoxes();
        }

        /// <summary>
        /// このパネルにある全てのグループボックスをまとめます。
        /// </summary>
        private void initBoxes()
        {
            // ApplyColor recolours only these four boxes and their direct children; a new group
            // box must be added here or it keeps its designer colours.
            this._groupBoxes = new Control[]
            {
                this.aboutGroup,
                this.systemGroup,
                this.playbackGroup,
                this.formatGroup
            };
        }

        /// <summary>
        /// このコントロールのテーマを更新します。
        /// </summary>
        public void ApplyColor()
        {
            // The colours come from the Coloration reference taken when the panel was created.
            // aboutGroup has no child controls, so only its title is recoloured.
            foreach(var g in this._groupBoxes)
            {
                g.ForeColor = this._color.MixedInMiddle;
                // Only one level deep: controls nested inside a child of a group box are not
                // recoloured by this loop.
                foreach(Control item in g.Controls)
                {
                    item.ForeColor = this._color.MixedInMiddle;
                }
            }
            // The speed bar is drawn with its own colour properties, so setting ForeColor through
            // the loop above does not theme it.
            this.playbackSpeed.BarColor = this._color.MixedInMiddle;
            // The rail, the ticks and the tick numbers share the dark mix. NeedleColor is not set
            // here, so the needle keeps its designer white under every theme.
            this.playbackSpeed.RailColor = this._color.MixedInDark;
            this.playbackSpeed.CalibrationColor = this._color.MixedInDark;
            this.playbackSpeed.CalibrationNumberColor = this._color.MixedInDark;

            // Each colour button is painted in the colour it edits, with matching text and gloss
            // colours, so the buttons also show the current theme.
            this.primaryColorPicker.BackColor = this._color.Primary;
            this.primaryColorPicker.ForeColor = this._color.PrimaryText;
            this.primaryColorPicker.GlossColor = this._color.PrimaryTranslucentBackground;

            this.secondaryColorPicker.BackColor = this._color.Secondary;
            this.secondaryColorPicker.ForeColor = this._color.SecondaryText;
            this.secondaryColorPicker.GlossColor = this._color.SecondaryTranslucentBackground;

            // The swap button uses the Mixed colour set rather than either of the two colours it
            // exchanges.
            this.swapColor.BackColor = this._color.Mixed;
            this.swapColor.ForeColor = this._color.MixedText;
            this.swapColor.GlossColor = this._color.MixedTranslucentBackground;
        }

        /// <summary>
        /// 設定を読み込みます。
        /// </summary>
        public void LoadSetting()
        {
            // Assigning Checked raises a box's CheckedChanged handler when the value differs, and
            // that handler writes the same value straight back into the setting.
            this.portableSetting.Checked = this._setting.Portable;
            this.saveFolderSetting.Checked = this._setting.RememberFolder;
            this.saveLayoutSetting.Checked = this._setting.RememberLayout;
            this.minimizeSetting.Checked = this._setting.MinimizeToTray;
            // Calibration is used as an index into the seven-item list, so a stored value outside
            // 0 to 6 makes this assignment throw.
            this.progressCalibration.SelectedIndex = this._setting.Calibration;
            // Speed is assigned to the bar, whose designer range runs from 0.5 to 2.0; its speed
            // handler fires on change and pushes the value to the kernel as well.
            this.playbackSpeed.Value = this._setting.Speed;

            // The five format boxes map one to one onto the Allow flags. A new format needs a line
            // here, one in SaveSetting and its own handler.
            this.pcmFilter.Checked = this._setting.AllowPCM;
            this.mpegFilter.Checked = this._setting.AllowMPEG;
            this.midiFilter.Checked = this._setting.AllowMIDI;
            this.wmFilter.Checked = this._setting.AllowWM;
            this.oggFilter.Checked = this._setting.AllowOGG;
        }

        /// <summary>
        /// 設定を保存します。
        /// </summary>
        public void SaveSetting()
        {
            // Mirrors LoadSetting field for field. Because every handler already writes on change,
            // most of these values are already in the setting when this runs.
            this._setting.Portable = this.portableSetting.Checked;
            this._setting.RememberFolder = this.saveFolderSetting.Checked;
            this._setting.RememberLayout = this.saveLayoutSetting.Checked;
            this._setting.MinimizeToTray = this.minimizeSetting.Checked;
            // The setting stores the list position, not a number of seconds, so reordering or
            // inserting items changes what saved values mean.
            this._setting.Calibration = this.progressCalibration.SelectedIndex;
            // Reads the bar's current decimal value, such as 1.5, and stores it without touching
            // the kernel.
            this._setting.Speed = this.playbackSpeed.Value;

            this._setting.AllowPCM = this.pcmFilter.Checked;
            this._setting.AllowMPEG = this.mpegFilter.Checked;
            this._setting.AllowMIDI = this.midiFilter.Checked;
            this._setting.AllowWM = this.wmFilter.Checked;
            this._setting.AllowOGG = this.oggFilter.Checked;
        }

        private void SettingPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // Redraws the whole panel on every scroll step, which is why DoubleBuffered is turned
            // on in the designer code.
            this.Refresh();
        }

        /// <summary>
        /// プライマリーのカラーピッカーを表示します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void primaryColorPicker_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour so that cancelling it leaves the theme as it
            // was.
            this.colorPicker.Color = this._color.Primary;
            // ShowDialog blocks until the dialog closes, so the chosen colour is read only after
            // the user confirms it.
            if (this.colorPicker.ShowDialog() == DialogResult.OK)
            {
                // The colour is stored as a packed ARGB integer; the form is repainted so the new
                // theme shows immediately.
                this._setting.PrimaryColor = this.colorPicker.Color.ToArgb();
                this.ParentForm.Refresh();
            }
        }

        /// <summary>
        /// セカンダリのカラーピッカーを表示します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void secondaryColorPicker_Click(object sender, EventArgs e)
        {
            // Same flow as the primary picker, but it starts from and writes to the secondary
            // colour.
            this.colorPicker.Color = this._color.Secondary;
            if (this.colorPicker.ShowDialog() == DialogResult.OK)
            {
                this._setting.SecondaryColor = this.colorPicker.Color.ToArgb();
                this.ParentForm.Refresh();
            }
        }

        /// <summary>
        /// プライマリカラーとセカンダリカラーを入れ替えます。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void swapColor_Click(object sender, EventArgs e)
        {
            // Swaps only the stored integers; the form refresh afterwards redraws the screen with
            // the exchanged colours.
            var pri = this._setting.PrimaryColor;
            // The old primary is kept in pri first. With primary A and secondary B, the steps give
            // primary B and then secondary A; without pri, both would end up as B.
            this._setting.PrimaryColor = this._setting.SecondaryColor;
            this._setting.SecondaryColor = pri;
            this.ParentForm.Refresh();
        }

        /// <summary>
        /// 目盛りの間隔を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void progressCalibration_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applied at once rather than waiting for SaveSetting, so the progress bar ticks
            // update while the list is still open.
            this._setting.Calibration = this.progressCalibration.SelectedIndex;
            // Also runs when LoadSetting assigns a different index, so loading settings repaints
            // the parent form as well.
            this.ParentForm.Refresh();
        }

        /// <summary>
        /// ポータブルモードの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void portableSetting_CheckedChanged(object sender, EventArgs e)
        {
            // Like the handlers below, this writes at once; SaveSetting later writes the same
            // value again.
            this._setting.Portable = this.portableSetting.Checked;
        }

        /// <summary>
        /// ファイル情報の記憶の有無の変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveFolderSetting_CheckedChanged(object sender, EventArgs e)
        {
            // The folder, layout and tray options are only stored here; nothing in this panel acts
            // on them.
            this._setting.RememberFolder = this.saveFolderSetting.Checked;
        }

        /// <summary>
        /// ウィンドウ情報の記憶の有無の変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveLayoutSetting_CheckedChanged(object sender, EventArgs e)
        {
            this._setting.RememberLayout = this.saveLayoutSetting.Checked;
        }

        /// <summary>
        /// タスクトレイへのアイコン格納の有無の変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void minimizeSetting_CheckedChanged(object sender, EventArgs e)
        {
            this._setting.MinimizeToTray = this.minimizeSetting.Checked;
        }

        /// <summary>
        /// PCM 形式フィルターの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pcmFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Each format box writes only its own flag; unchecking all five boxes simply clears
            // all five flags.
            this._setting.AllowPCM = this.pcmFilter.Checked;
        }

        /// <summary>
        /// MPEG 形式フィルターの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mpegFilter_CheckedChanged(object sender, EventArgs e)
        {
            this._setting.AllowMPEG = this.mpegFilter.Checked;
        }

        /// <summary>
        /// MIDI 形式フィルターの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void midiFilter_CheckedChanged(object sender, EventArgs e)
        {
            this._setting.AllowMIDI = this.midiFilter.Checked;
        }

        /// <summary>
        /// Windows Media 形式フィルターの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wmFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The WM flag pairs with the box whose label lists *.wma.
            this._setting.AllowWM = this.wmFilter.Checked;
        }

        /// <summary>
        /// Ogg Vorbis 形式フィルターの変更を保存します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void oggFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Ogg covers both listed extensions through this single flag.
            this._setting.AllowOGG = this.oggFilter.Checked;
        }

        /// <summary>
        /// 速度の目盛りが変更された時の値を保存し、再生速度を変えます。
        /// </summary>
        /// <param name="value"></param>
        private void playbackSpeed_ValueChanged(decimal value)
        {
            // This handler is wired to both ValueScrolling and ValueChanged, so the speed changes
            // live while dragging as well as on release.
            this._setting.Speed = this.playbackSpeed.Value;
            // The kernel takes a float; the decimal bar value, such as 1.5, is narrowed here.
            Global.Instance.Kernel.Speed = (float)value;
        }

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox systemGroup;
        private System.Windows.Forms.Label themeLabel;
        /// <summary>
        /// Rounded buttons with a GlossColor property; ApplyColor sets the back, fore and gloss
        /// colours of all three.
        /// </summary>
        private JMButton secondaryColorPicker;
        private JMButton primaryColorPicker;
        private System.Windows.Forms.CheckBox minimizeSetting;
        private System.Windows.Forms.CheckBox saveLayoutSetting;
        private System.Windows.Forms.CheckBox saveFolderSetting;
        private System.Windows.Forms.GroupBox formatGroup;
        private System.Windows.Forms.CheckBox oggFilter;
        private System.Windows.Forms.CheckBox wmFilter;
        private System.Windows.Forms.CheckBox midiFilter;
        private System.Windows.Forms.CheckBox mpegFilter;
        private System.Windows.Forms.CheckBox pcmFilter;
        private System.Windows.Forms.GroupBox playbackGroup;
        private System.Windows.Forms.GroupBox aboutGroup;
        private System.Windows.Forms.TableLayoutPanel settingLayout;
        private System.Windows.Forms.ColorDialog colorPicker;
        /// <summary>
        /// Speed bar with a decimal Value and its own colour properties; its handler type comes
        /// from BradaRex.UserControl.
        /// </summary>
        private System.Windows.Forms.TickBar playbackSpeed;
        private System.Windows.Forms.Label playbackSpeedLabel;
        /// <summary>
        /// A drop-down list, so only the seven listed intervals can be chosen and SelectedIndex is
        /// the stored value.
        /// </summary>
        private System.Windows.Forms.ComboBox progressCalibration;
        private System.Windows.Forms.Label progressCalibrationLabel;
        private System.Windows.Forms.CheckBox portableSetting;
        private JMButton swapColor;

        /// <summary>
        /// base.Dispose runs in every case, so child controls are disposed through the normal
        /// control path even though components is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, suspends layout on the containers, sets properties and event
        /// wiring, then resumes layout. A decimal array such as { 5, 0, 0, 65536 } holds the
        /// integer 5 with a scale of 1 in its flags word, giving 0.5. The speed bar therefore runs
        /// from 0.5 to 2.0 and starts at 1.0, with major ticks every 0.5 and minor ticks every 0.1.
        /// The layout grid is two 50% columns by two 360-pixel rows, 700 by 720 pixels, and
        /// AutoScroll lets a smaller panel scroll over it.
        /// </summary>
        private void InitializeComponent()
        {
            BradaRex.Mathematical.SpaceModels.LinearSpaceModel linearSpaceModel1 = new BradaRex.Mathematical.SpaceModels.LinearSpaceModel();
            this.systemGroup = new System.Windows.Forms.GroupBox();
            this.portableSetting = new System.Windows.Forms.CheckBox();
            this.themeLabel = new System.Windows.Forms.Label();
            this.minimizeSetting = new System.Windows.Forms.CheckBox();
            this.saveLayoutSetting = new System.Windows.Forms.CheckBox();
            this.saveFolderSetting = new System.Windows.Forms.CheckBox();
            this.formatGroup = new System.Windows.Forms.GroupBox();
            this.oggFilter = new System.Windows.Forms.CheckBox();
            this.wmFilter = new System.Windows.Forms.CheckBox();
            this.midiFilter = new System.Windows.Forms.CheckBox();
            this.mpegFilter = new System.Windows.Forms.CheckBox();
            this.pcmFilter = new System.Windows.Forms.CheckBox();
            this.playbackGroup = new System.Windows.Forms.GroupBox();
            this.playbackSpeed = new System.Windows.Forms.TickBar();
            this.playbackSpeedLabel = new System.Windows.Forms.Label();
            this.progressCalibration = new System.Windows.Forms.ComboBox();
            this.progressCalibrationLabel = new System.Windows.Forms.Label();
            this.aboutGroup = new System.Windows.Forms.GroupBox();
            this.settingLayout = new System.Windows.Forms.TableLayoutPanel();
            this.colorPicker = new System.Windows.Forms.ColorDialog();
            this.swapColor = new JMButton();
            this.secondaryColorPicker = new JMButton();
            this.primaryColorPicker = new JMButton();
            this.systemGroup.SuspendLayout();
            this.formatGroup.SuspendLayout();
            this.playbackGroup.SuspendLayout();
            this.settingLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemGroup
            // 
            this.systemGroup.Controls.Add(this.swapColor);
            this.systemGroup.Controls.Add(this.portableSetting);
            this.systemGroup.Controls.Add(this.themeLabel);
            this.systemGroup.Controls.Add(this.secondaryColorPicker);
            this.systemGroup.Controls.Add(this.primaryColorPicker);
            this.systemGroup.Controls.Add(this.minimizeSetting);
            this.systemGroup.Controls.Add(this.saveLayoutSetting);
            this.systemGroup.Controls.Add(this.saveFolderSetting);
            this.systemGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.systemGroup.ForeColor = System.Drawing.Color.White;
            this.systemGroup.Location = new System.Drawing.Point(3, 3);
            this.systemGroup.Name = "systemGroup";
            this.systemGroup.Size = new System.Drawing.Size(344, 354);
            this.systemGroup.TabIndex = 2;
            this.systemGroup.TabStop = false;
            this.systemGroup.Text = "System";
            // 
            // portableSetting
            // 
            this.portableSetting.AutoSize = true;
            this.portableSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.portableSetting.ForeColor = System.Drawing.Color.White;
            this.portableSetting.Location = new System.Drawing.Point(6, 25);
            this.portableSetting.Name = "portableSetting";
            this.portableSetting.Size = new System.Drawing.Size(78, 22);
            this.portableSetting.TabIndex = 7;
            this.portableSetting.Text = "Portable";
            this.portableSetting.UseVisualStyleBackColor = true;
            this.portableSetting.CheckedChanged += new System.EventHandler(this.portableSetting_CheckedChanged);
            // 
            // themeLabel
            // 
            this.themeLabel.AutoSize = true;
            this.themeLabel.ForeColor = System.Drawing.Color.White;
            this.themeLabel.Location = new System.Drawing.Point(6, 151);
            this.themeLabel.Name = "themeLabel";
            this.themeLabel.Size = new System.Drawing.Size(55, 18);
            this.themeLabel.TabIndex = 6;
            this.themeLabel.Text = "Theme";
            // 
            // minimizeSetting
            // 
            this.minimizeSetting.AutoSize = true;
            this.minimizeSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.minimizeSetting.ForeColor = System.Drawing.Color.White;
            this.minimizeSetting.Location = new System.Drawing.Point(6, 109);
            this.minimizeSetting.Name = "minimizeSetting";
            this.minimizeSetting.Size = new System.Drawing.Size(188, 22);
            this.minimizeSetting.TabIndex = 2;
            this.minimizeSetting.Text = "Minimize to System Tray";
            this.minimizeSetting.UseVisualStyleBackColor = true;
            this.minimizeSetting.CheckedChanged += new System.EventHandler(this.minimizeSetting_CheckedChanged);
            // 
            // saveLayoutSetting
            // 
            this.saveLayoutSetting.AutoSize = true;
            this.saveLayoutSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveLayoutSetting.ForeColor = System.Drawing.Color.White;
            this.saveLayoutSetting.Location = new System.Drawing.Point(6, 81);
            this.saveLayoutSetting.Name = "saveLayoutSetting";
            this.saveLayoutSetting.Size = new System.Drawing.Size(202, 22);
            this.saveLayoutSetting.TabIndex = 1;
            this.saveLayoutSetting.Text = "Remember Window Layout";
            this.saveLayoutSetting.UseVisualStyleBackColor = true;
            this.saveLayoutSetting.CheckedChanged += new System.EventHandler(this.saveLayoutSetting_CheckedChanged);
            // 
            // saveFolderSetting
            // 
            this.saveFolderSetting.AutoSize = true;
            this.saveFolderSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveFolderSetting.ForeColor = System.Drawing.Color.White;
            this.saveFolderSetting.Location = new System.Drawing.Point(6, 53);
            this.saveFolderSetting.Name = "saveFolderSetting";
            this.saveFolderSetting.Size = new System.Drawing.Size(167, 22);
            this.saveFolderSetting.TabIndex = 0;
            this.saveFolderSetting.Text = "Remember File Folder";
            this.saveFolderSetting.UseVisualStyleBackColor = true;
            this.saveFolderSetting.CheckedChanged += new System.EventHandler(this.saveFolderSetting_CheckedChanged);
            // 
            // formatGroup
            // 
            this.formatGroup.Controls.Add(this.oggFilter);
            this.formatGroup.Controls.Add(this.wmFilter);
            this.formatGroup.Controls.Add(this.midiFilter);
            this.formatGroup.Controls.Add(this.mpegFilter);
            this.formatGroup.Controls.Add(this.pcmFilter);
            this.formatGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.formatGroup.ForeColor = System.Drawing.Color.White;
            this.formatGroup.Location = new System.Drawing.Point(3, 363);
            this.formatGroup.Name = "formatGroup";
            this.formatGroup.Size = new System.Drawing.Size(344, 354);
            this.formatGroup.TabIndex = 4;
            this.formatGroup.TabStop = false;
            this.formatGroup.Text = "Format Filter";
            // 
            // oggFilter
            // 
            this.oggFilter.AutoSize = true;
            this.oggFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.oggFilter.ForeColor = System.Drawing.Color.White;
            this.oggFilter.Location = new System.Drawing.Point(6, 137);
            this.oggFilter.Name = "oggFilter";
            this.oggFilter.Size = new System.Drawing.Size(198, 22);
            this.oggFilter.TabIndex = 5;
            this.oggFilter.Text = "Ogg Vorbis (*.ogg, *.oga)";
            this.oggFilter.UseVisualStyleBackColor = true;
            this.oggFilter.CheckedChanged += new System.EventHandler(this.oggFilter_CheckedChanged);
            // 
            // wmFilter
            // 
            this.wmFilter.AutoSize = true;
            this.wmFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wmFilter.ForeColor = System.Drawing.Color.White;
            this.wmFilter.Location = new System.Drawing.Point(6, 109);
            this.wmFilter.Name = "wmFilter";
            this.wmFilter.Size = new System.Drawing.Size(187, 22);
            this.wmFilter.TabIndex = 4;
            this.wmFilter.Text = "Windows Media (*.wma)";
            this.wmFilter.UseVisualStyleBackColor = true;
            this.wmFilter.CheckedChanged += new System.EventHandler(this.wmFilter_CheckedChanged);
            // 
            // midiFilter
            // 
            this.midiFilter.AutoSize = true;
            this.midiFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.midiFilter.ForeColor = System.Drawing.Color.White;
            this.midiFilter.Location = new System.Drawing.Point(6, 81);
            this.midiFilter.Name = "midiFilter";
            this.midiFilter.Size = new System.Drawing.Size(161, 22);
            this.midiFilter.TabIndex = 3;
            this.midiFilter.Text = "MIDI (*.mid, *.midi)";
            this.midiFilter.UseVisualStyleBackColor = true;
            this.midiFilter.CheckedChanged += new System.EventHandler(this.midiFilter_CheckedChanged);
            // 
            // mpegFilter
            // 
            this.mpegFilter.AutoSize = true;
            this.mpegFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mpegFilter.ForeColor = System.Drawing.Color.White;
            this.mpegFilter.Location = new System.Drawing.Point(6, 53);
            this.mpegFilter.Name = "mpegFilter";
            this.mpegFilter.Size = new System.Drawing.Size(175, 22);
            this.mpegFilter.TabIndex = 2;
            this.mpegFilter.Text = "MPEG (*.mp2, *.mp3)";
            this.mpegFilter.UseVisualStyleBackColor = true;
            this.mpegFilter.CheckedChanged += new System.EventHandler(this.mpegFilter_CheckedChanged);
            // 
            // pcmFilter
            // 
            this.pcmFilter.AutoSize = true;
            this.pcmFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pcmFilter.ForeColor = System.Drawing.Color.White;
            this.pcmFilter.Location = new System.Drawing.Point(6, 25);
            this.pcmFilter.Name = "pcmFilter";
            this.pcmFilter.Size = new System.Drawing.Size(162, 22);
            this.pcmFilter.TabIndex = 1;
            this.pcmFilter.Text = "PCM (*.wav, *.pcm)";
            this.pcmFilter.UseVisualStyleBackColor = true;
            this.pcmFilter.CheckedChanged += new System.EventHandler(this.pcmFilter_CheckedChanged);
            // 
            // playbackGroup
            // 
            this.playbackGroup.Controls.Add(this.playbackSpeed);
            this.playbackGroup.Controls.Add(this.playbackSpeedLabel);
            this.playbackGroup.Controls.Add(this.progressCalibration);
            this.playbackGroup.Controls.Add(this.progressCalibrationLabel);
            this.playbackGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playbackGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.playbackGroup.ForeColor = System.Drawing.Color.White;
            this.playbackGroup.Location = new System.Drawing.Point(353, 3);
            this.playbackGroup.Name = "playbackGroup";
            this.playbackGroup.Size = new System.Drawing.Size(344, 354);
            this.playbackGroup.TabIndex = 5;
            this.playbackGroup.TabStop = false;
            this.playbackGroup.Text = "Playback";
            // 
            // playbackSpeed
            // 
            this.playbackSpeed.BarColor = System.Drawing.Color.White;
            this.playbackSpeed.CalibrationColor = System.Drawing.Color.White;
            this.playbackSpeed.CalibrationFont = new System.Drawing.Font("Arial", 6F);
            this.playbackSpeed.CalibrationNumber = BradaRex.UserControl.CalibrationNumberMode.Major;
            this.playbackSpeed.CalibrationNumberColor = System.Drawing.Color.White;
            this.playbackSpeed.CalibrationRatio = 0.2D;
            this.playbackSpeed.CalibrationWidth = 1.1F;
            this.playbackSpeed.CausesValidation = false;
            this.playbackSpeed.Location = new System.Drawing.Point(9, 112);
            this.playbackSpeed.MajorCalibration = new decimal(new int[] { 5, 0, 0, 65536 });
            this.playbackSpeed.Maximum = new decimal(new int[] { 20, 0, 0, 65536 });
            this.playbackSpeed.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.playbackSpeed.MinorCalibration = new decimal(new int[] { 1, 0, 0, 65536 });
            this.playbackSpeed.Name = "playbackSpeed";
            this.playbackSpeed.NeedleColor = System.Drawing.Color.White;
            this.playbackSpeed.NeedleRatio = 0.8D;
            this.playbackSpeed.NeedleWidth = 2F;
            this.playbackSpeed.RailColor = System.Drawing.Color.White;
            this.playbackSpeed.Size = new System.Drawing.Size(168, 43);
            this.playbackSpeed.TabIndex = 14;
            this.playbackSpeed.TabStop = false;
            this.playbackSpeed.Text = " ";
            this.playbackSpeed.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            this.playbackSpeed.ValueAlign = new decimal(new int[] { 1, 0, 0, 65536 });
            linearSpaceModel1.Maximum = 2D;
            linearSpaceModel1.Minimum = 0.5D;
            this.playbackSpeed.ValueSpaceModel = linearSpaceModel1;
            this.playbackSpeed.ValueScrolling += new BradaRex.UserControl.ValueHandler(this.playbackSpeed_ValueChanged);
            this.playbackSpeed.ValueChanged += new BradaRex.UserControl.ValueHandler(this.playbackSpeed_ValueChanged);
            // 
            // playbackSpeedLabel
            // 
            this.playbackSpeedLabel.AutoSize = true;
            this.playbackSpeedLabel.ForeColor = System.Drawing.Color.White;
            this.playbackSpeedLabel.Location = new System.Drawing.Point(6, 88);
            this.playbackSpeedLabel.Name = "playbackSpeedLabel";
            this.playbackSpeedLabel.Size = new System.Drawing.Size(109, 18);
            this.playbackSpeedLabel.TabIndex = 13;
            this.playbackSpeedLabel.Text = "Playback Speed";
            // 
            // progressCalibration
            // 
            this.progressCalibration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.progressCalibration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.progressCalibration.FormattingEnabled = true;
            this.progressCalibration.Items.AddRange(new object[] {
            "1 second",
            "2 seconds",
            "5 seconds",
            "10 seconds",
            "15 seconds",
            "20 seconds",
            "30 seconds"});
            this.progressCalibration.Location = new System.Drawing.Point(9, 47);
            this.progressCalibration.Name = "progressCalibration";
            this.progressCalibration.Size = new System.Drawing.Size(168, 26);
            this.progressCalibration.TabIndex = 12;
            this.progressCalibration.SelectedIndexChanged += new System.EventHandler(this.progressCalibration_SelectedIndexChanged);
            // 
            // progressCalibrationLabel
            // 
            this.progressCalibrationLabel.AutoSize = true;
            this.progressCalibrationLabel.ForeColor = System.Drawing.Color.White;
            this.progressCalibrationLabel.Location = new System.Drawing.Point(6, 26);
            this.progressCalibrationLabel.Name = "progressCalibrationLabel";
            this.progressCalibrationLabel.Size = new System.Drawing.Size(134, 18);
            this.progressCalibrationLabel.TabIndex = 11;
            this.progressCalibrationLabel.Text = "Progress Calibration";
            // 
            // aboutGroup
            // 
            this.aboutGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aboutGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.aboutGroup.ForeColor = System.Drawing.Color.White;
            this.aboutGroup.Location = new System.Drawing.Point(353, 363);
            this.aboutGroup.Name = "aboutGroup";
            this.aboutGroup.Size = new System.Drawing.Size(344, 354);
            this.aboutGroup.TabIndex = 6;
            this.aboutGroup.TabStop = false;
            this.aboutGroup.Text = "About";
            // 
            // settingLayout
            // 
            this.settingLayout.ColumnCount = 2;
            this.settingLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.settingLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.settingLayout.Controls.Add(this.systemGroup, 0, 0);
            this.settingLayout.Controls.Add(this.playbackGroup, 1, 0);
            this.settingLayout.Controls.Add(this.aboutGroup, 1, 1);
            this.settingLayout.Controls.Add(this.formatGroup, 0, 1);
            this.settingLayout.Location = new System.Drawing.Point(0, 0);
            this.settingLayout.Name = "settingLayout";
            this.settingLayout.RowCount = 2;
            this.settingLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 360F));
            this.settingLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 360F));
            this.settingLayout.Size = new System.Drawing.Size(700, 720);
            this.settingLayout.TabIndex = 7;
            // 
            // swapColor
            // 
            this.swapColor.BackColor = System.Drawing.Color.White;
            this.swapColor.CornerRadius = 10;
            this.swapColor.Font = new System.Drawing.Font("Tahoma", 9F);
            this.swapColor.ForeColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.swapColor.GlossColor = System.Drawing.Color.Transparent;
            this.swapColor.Location = new System.Drawing.Point(122, 137);
            this.swapColor.Name = "swapColor";
            this.swapColor.Size = new System.Drawing.Size(48, 48);
            this.swapColor.TabIndex = 8;
            this.swapColor.Text = "<=>";
            this.swapColor.Click += new System.EventHandler(this.swapColor_Click);
            // 
            // secondaryColorPicker
            // 
            this.secondaryColorPicker.BackColor = System.Drawing.Color.White;
            this.secondaryColorPicker.CornerRadius = 10;
            this.secondaryColorPicker.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.secondaryColorPicker.ForeColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.secondaryColorPicker.GlossColor = System.Drawing.Color.Transparent;
            this.secondaryColorPicker.Location = new System.Drawing.Point(177, 137);
            this.secondaryColorPicker.Name = "secondaryColorPicker";
            this.secondaryColorPicker.Size = new System.Drawing.Size(48, 48);
            this.secondaryColorPicker.TabIndex = 5;
            this.secondaryColorPicker.Text = "SEC";
            this.secondaryColorPicker.Click += new System.EventHandler(this.secondaryColorPicker_Click);
            // 
            // primaryColorPicker
            // 
            this.primaryColorPicker.BackColor = System.Drawing.Color.White;
            this.primaryColorPicker.CornerRadius = 10;
            this.primaryColorPicker.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.primaryColorPicker.ForeColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.primaryColorPicker.GlossColor = System.Drawing.Color.Transparent;
            this.primaryColorPicker.Location = new System.Drawing.Point(67, 137);
            this.primaryColorPicker.Name = "primaryColorPicker";
            this.primaryColorPicker.Size = new System.Drawing.Size(48, 48);
            this.primaryColorPicker.TabIndex = 4;
            this.primaryColorPicker.Text = "PRI";
            this.primaryColorPicker.Click += new System.EventHandler(this.primaryColorPicker_Click);
            // 
            // SettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.settingLayout);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SettingPanel";
            this.Size = new System.Drawing.Size(700, 720);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SettingPanel_Scroll);
            this.systemGroup.ResumeLayout(false);
            this.systemGroup.PerformLayout();
            this.formatGroup.ResumeLayout(false);
            this.formatGroup.PerformLayout();
            this.playbackGroup.ResumeLayout(false);
            this.playbackGroup.PerformLayout();
            this.settingLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
