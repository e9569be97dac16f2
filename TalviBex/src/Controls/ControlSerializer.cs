/*
 * Saves the names, texts and tooltips of a WinForms control tree to an XML file and puts them back
 * later. Serialize walks the control hierarchy recursively into a nested ControlData tree and
 * writes it with XmlSerializer. Deserialize reads that tree and walks it alongside the live
 * controls, matching each node to a child by Name. Any exception while reading or writing the file
 * is caught and reported as a false return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace TalviBex.Controls
{
    /// <summary>
    ///  画面要素のシリアライザです。
    /// </summary>
    public class ControlSerializer
    {
        /// <summary>
        /// コントロールのテキストをXML形式で保存します。
        /// </summary>
        /// <param name="filename">ファイルを指定します。</param>
        /// <param name="ctrl">保存したいコントロールを指定します。</param>
        public bool Serialize(string filename, Control ctrl, ToolTip provider = null)
        {
            try
            {
                var data = createControlData(ctrl, provider);
                buildDataList(data, ctrl, provider);
                
                using (XmlWriter writer = XmlWriter.Create(filename))
                {
                    var serializer = new XmlSerializer(typeof(ControlData));
                    serializer.Serialize(writer, data);
                }
            }
            catch (Exception)
            {
                return false;
            }
            
            return true;
        }

        private ControlData createControlData(Control ctrl, ToolTip provider = null)
        {
            // Tooltip starts as an empty string, so a save without a provider stores empty
            // tooltips, which applyControl then ignores.
            var data = new ControlData(ctrl.Name, ctrl.Text, string.Empty);
            if(provider != null)
            {
                data.Tooltip = provider.GetToolTip(ctrl);
            }
            return data;
        }
        
        private void buildDataList(ControlData data, Control ctrl, ToolTip provider = null)
        {
            ControlData cdata;
            foreach (Control child in ctrl.Controls)
            {
                cdata = createControlData(child, provider);
                // The struct copied into the list shares its Data list with cdata, so the
                // recursive call below still fills the stored copy.
                data.Data.Add(cdata);

                if (child.Controls.Count > 0)
                    this.buildDataList(cdata, child, provider);
            }
        }

        /// <summary>
        /// XMLファイルをコントロールに適用します。
        /// </summary>
        /// <param name="filename">ファイルを指定します。</param>
        /// <param name="ctrl">ファイルを適用したいコントロールを指定します。</param>
        public bool Deserialize(string filename, Control ctrl, ToolTip provider = null)
        {
            ControlData data;
            try
            {
                using (XmlReader reader = XmlReader.Create(filename))
                {
                    var serializer = new XmlSerializer(typeof(ControlData));
                    data = (ControlData)serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // If the root node's name differs from ctrl.Name, nothing is applied and no children
            // are visited, but true is still returned because only read failures give false.
            if (this.applyControl(data, ctrl, provider))
                this.restoreControlChild(data, ctrl, provider);
            return true;
        }

        private bool applyControl(ControlData data, Control ctrl, ToolTip provider = null)
        {
            if (ctrl == null || data.Name != ctrl.Name)
            {
                return false;
            }
            
            ctrl.Text = data.Text;
            // An empty saved tooltip leaves the control's current tooltip as it is.
            if (provider != null && data.Tooltip != string.Empty)
            {
                provider.SetToolTip(ctrl, data.Tooltip);
            }
            return true;
        }

        private void restoreControlChild(ControlData data, Control ctrl, ToolTip provider = null)
        {
            if (ctrl == null) return;

            Control child;
            foreach (ControlData cdata in data.Data)
            {
                // The lookup by key finds a direct child with that name, giving null when none
                // matches, so saved nodes for removed or renamed controls are skipped.
                child = ctrl.Controls[cdata.Name];
                if (child != null)
                {
                    this.applyControl(cdata, child, provider);
                    if (cdata.Data.Count > 0)
                        this.restoreControlChild(cdata, child, provider);
                }
            }
        }

        /// <summary>
        /// データを表す構造体です。
        /// </summary>
        public struct ControlData
        {
            public String Name;
            public String Text;
            public String Tooltip;
            /// <summary>
            /// Child nodes, in the order of the parent's Controls collection.
            /// </summary>
            public List<ControlData> Data;

            public ControlData(String name, String text, String tooltip)
            {
                Name = name;
                Text = text;
                Tooltip = tooltip;
                // Each constructed node gets its own empty list, so buildDataList can add to it
                // directly.
                Data = new List<ControlData>();
            }
        }
    }
}
