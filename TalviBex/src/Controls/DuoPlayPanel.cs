/*
 * Binds the shared duo-play settings from Global to a grid of editors and a diagram. LoadSetting
 * fills the controls from _config. Each edit handler then writes its value back into _config,
 * calls changeMode to rebuild the length editor's range, and calls updateDiagram to redraw. Edits
 * take effect in _config as they are made, so SaveSetting has nothing to do. The enable box is
 * separate: it switches the kernel's DuoMode directly and is not stored in _config.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using TalviBex.Colors;
using TalviBex.Settings;

namespace TalviBex.Controls
{
    public partial class DuoPlayPanel : UserControl, ISubPanel
    {
        private static Global _g = Global.Instance;
        private Coloration _color = _g.Coloration;
        private DuoPlayConfig _config = _g.DuoPlayConfig;
        
        public DuoPlayPanel()
        {
            InitializeComponent();
            // Setting this raises SelectedIndexChanged, so changeMode and updateDiagram already
            // run against _config here, before LoadSetting.
            lengthMode.SelectedIndex = 1;
        }

        #region ISubPanel member

        public void ApplyColor()
        {
            // Every direct child of layout, the diagram included, gets the mixed colour first. The
            // lines after this loop then override the diagram and the two channel labels, so this
            // loop must stay first.
            foreach (var ctrl in layout.Controls.Cast<Control>()) {
                ctrl.ForeColor = _color.MixedInMiddle;
            }
            diagram.LeftColor = _color.PrimaryInMiddle;
            diagram.RightColor = _color.SecondaryInDark;
            leftChannel.ForeColor = _color.PrimaryInDark;
            rightChannel.ForeColor = _color.PrimaryInDark;
        }

        public void LoadSetting()
        {
            diagram.Config = _config;
            updateUI();
            updateDiagram();
        }

        public void SaveSetting()
        {
            // do nothing.
        }

        #endregion

        #region private helper method

        private void updateUI()
        {
            leftMedia.Text = _config.Left.File;
            // Maximum is set before Value because a NumericUpDown rejects a Value above its
            // Maximum, and the designer starts it at 0. Setting Value also raises
            // leftSkip_ValueChanged, which writes the same skip back and reruns changeMode.
            leftSkip.Maximum = _config.Left.Length;
            leftSkip.Value = _config.Left.Skip;
            leftLength.Text = len2time(_config.Left.Length);
            
            rightMedia.Text = _config.Right.File;
            rightSkip.Maximum = _config.Right.Length;
            rightSkip.Value = _config.Right.Skip;
            rightLength.Text = len2time(_config.Right.Length);
        }

        /// <summary>
        /// Formats milliseconds as time with the raw count appended. For example, 3723456 gives
        /// "1:02:03.456 (3723456)" and 65000 gives "1:05.000 (65000)". Hours appear only when
        /// nonzero.
        /// </summary>
        private string len2time(int len)
        {
            var h = len / (60 * 60 * 1000);
            var m = len % (60 * 60 * 1000) / (60 * 1000);
            var s = len % (60 * 1000) / 1000;
            var g = len % 1000;

            return h == 0
                ? string.Format("{0}:{1:00}.{2:000} ({3})", m, s, g, len)
                : string.Format("{0}:{1:00}:{2:00}.{3:000} ({4})", h, m, s, g, len);
        }

        private void updateDiagram()
        {
            // While the config is not Valid, the diagram keeps whatever config it was last given.
            // LoadSetting assigns it once anyway.
            if (_config.Valid) {
                diagram.Config = _config;
            }
        }

        private void changeMode(DuoPlayLengthMode mode)
        {
            _config.Mode = mode;

            switch (mode) {
                case DuoPlayLengthMode.Custom:
                    // The Custom limit is the longer of the two raw media lengths; the skips are
                    // not subtracted.
                    length.Maximum = Math.Max(_config.Left.Length, _config.Right.Length);
                    length.Enabled = true;
                    break;
                case DuoPlayLengthMode.Minimum:
                case DuoPlayLengthMode.Maximum:
                    // In Minimum and Maximum modes the config supplies Length, so the editor is
                    // pinned to that value and disabled.
                    length.Maximum = _config.Length;
                    length.Enabled = false;
                    break;
            }
            // This raises length_ValueChanged, but that handler writes back only in Custom mode,
            // so computed lengths are not overwritten.
            length.Value = _config.Length;
        }

        #endregion
        #region private event handler

        private void lengthMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to DuoPlayLengthMode, so the order of the combo
            // items must match the enum's underlying values.
            changeMode((DuoPlayLengthMode)lengthMode.SelectedIndex);
            updateDiagram();
        }

        private void leftSkip_ValueChanged(object sender, EventArgs e)
        {
            _config.Left.Skip = (int)leftSkip.Value;
            changeMode(_config.Mode);
            updateDiagram();
        }

        private void rightSkip_ValueChanged(object sender, EventArgs e)
        {
            _config.Right.Skip = (int)rightSkip.Value;
            changeMode(_config.Mode);
            updateDiagram();
        }

        private void length_ValueChanged(object sender, EventArgs e)
        {
            // Only a Custom length is typed in; the other modes compute theirs.
            if (_config.Mode == DuoPlayLengthMode.Custom) {
                _config.Length = (int)length.Value;
                updateDiagram();
            }
        }

        private void leftMedia_DoubleClick(object sender, EventArgs e)
        {
            // Presetting FileName opens the dialog on the current file.
            mediaPicker.FileName = _config.Left.File;
            if (mediaPicker.ShowDialog() == DialogResult.OK) {
                _config.Left.File = mediaPicker.FileName;
                leftMedia.Text = _config.Left.Name;
                leftLength.Text = len2time(_config.Left.Length);
                // If the new file is shorter than the current skip, lowering Maximum clamps the
                // skip's Value and raises leftSkip_ValueChanged before changeMode runs here.
                leftSkip.Maximum = _config.Left.Length;
                changeMode(_config.Mode);
                updateDiagram();
            }
        }

        private void rightMedia_DoubleClick(object sender, EventArgs e)
        {
            mediaPicker.FileName = _config.Right.File;
            if (mediaPicker.ShowDialog() == DialogResult.OK) {
                _config.Right.File = mediaPicker.FileName;
                rightMedia.Text = _config.Right.Name;
                rightLength.Text = len2time(_config.Right.Length);
                rightSkip.Maximum = _config.Right.Length;
                changeMode(_config.Mode);
                updateDiagram();
            }
        }

        private void enableDuoMode_CheckedChanged(object sender, EventArgs e)
        {
            // This bypasses _config and goes straight to the kernel.
            _g.Kernel.DuoMode = enableDuoMode.Checked;
        }
        #endregion
    }
}
