/*
 * Starts a web configurator on load and shows three sample objects, both through it and in a local
 * property grid. They are a list of 1 to 100, a struct, and the configurator itself. The radio
 * buttons pick which object the grid shows. The list buttons and three configurator commands
 * change the same list instance. Load first asks to relaunch with administrator rights when the
 * process lacks them. The configurator is stopped when the form closes and again in the finalizer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Numerics;
using System.Security.Principal;
using System.Windows.Forms;
using BradaRex.Text;
using BradaRex.WebConfigurator;

namespace GardeRio
{
    public partial class WebConfiguratorTest : Form
    {
        WebConfigurator _cfg;
        Random _r = new Random();

        /// <summary>
        /// Created with room for the 100 items that initList adds.
        /// </summary>
        List<int> _list = new List<int>(100);
        struct TestStruct
        {
            public string Text { get; set; }
            public long Long { get; set; }
            public BigInteger LongLongLong { get; set; }
        }
        TestStruct _struct;

        public WebConfiguratorTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only if the instance is finalized. It calls Stop even though OnFormClosed may
        /// already have done so.
        /// </summary>
        ~WebConfiguratorTest()
        {
            if (_cfg != null)
                _cfg.Stop();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_cfg != null)
                _cfg.Stop();
            base.OnFormClosed(e);
        }

        private void WebConfiguratorTest_Load(object sender, EventArgs e)
        {
            if (!checkUAC())
                return;

            initConfigurator();
            initList();
            initStruct();
            propertyGrid1.SelectedObject = _list;
        }

        /// <summary>
        /// False when the prompt was declined and the window closed.
        /// </summary>
        bool checkUAC()
        {
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                if (MessageBox.Show("This sample must run with UAC-Administrator", "UAC", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    elevatePrivilege();
                }
                else
                {
                    Close();
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Handles the commands registered in initList. Unknown commands do nothing but still
        /// report "OK". For "Remove Item from List" with args ["5"], the sixth element is removed.
        /// A missing argument, a non-numeric string or an index out of range throws, and the result
        /// becomes "Error: " plus the exception message.
        /// </summary>
        void _cfg_CommandRequest(string command, string[] args, ref string result)
        {
            try
            {
                switch (command)
                {
                    case "Clear List":
                        _list.Clear();
                        break;
                    case "Add Item into List":
                        _list.Add(int.Parse(args[0]));
                        break;
                    case "Remove Item from List":
                        _list.RemoveAt(int.Parse(args[0]));
                        break;
                }
                result = "OK";
            }
            catch (Exception ex)
            {
                result = "Error: " + ex.Message;
            }
        }

        private void openConfigurator_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag holds the address prefix from the designer, with the port appended in
            // initConfigurator.
            Process.Start(openConfigurator.Tag.ToString());
        }

        void elevatePrivilege()
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = Application.ExecutablePath;
            psi.WorkingDirectory = Environment.CurrentDirectory;
            psi.UseShellExecute = true;
            psi.Verb = "runas";
            try
            {
                Process.Start(psi);
            }
            catch (Win32Exception e)
            {
                // A native error code of 1223 returns without exiting, so this instance keeps
                // running. Any other Win32 error is rethrown.
                if (e.NativeErrorCode == 1223)
                    return;
                else throw;
            }
            // Reached only after the elevated copy was started, so this instance shuts down.
            Application.Exit();
        }

        void initConfigurator()
        {
            // The configurator must exist before initList and initStruct, which add to its Objects
            // and Commands.
            _cfg = new WebConfigurator("GardeRio", 59414);
            _cfg.Copyright = "BradaRex Web Configurator Test";
            _cfg.Icon = Icon;
            _cfg.CommandRequest += _cfg_CommandRequest;
            _cfg.Start();
            // The actual listening port is read only after Start. It is appended both to the
            // visible link text and to the Tag that the link click opens.
            openConfigurator.Text += _cfg.ListeningPort;
            openConfigurator.Tag += _cfg.ListeningPort.ToString();
            _cfg.Objects.Add("Configurator", _cfg);
        }

        private void objConfigurator_CheckedChanged(object sender, EventArgs e)
        {
            if (objConfigurator.Checked)
                propertyGrid1.SelectedObject = _cfg;
        }

        void initList()
        {
            for (int i = 1; i <= 100; i++)
            {
                _list.Add(i);
            }
            _cfg.Objects.Add("List Sample", _list);

            // Each command is registered under the same key that _cfg_CommandRequest switches on.
            // Renaming one without the other makes the command fall through to "OK" with no
            // effect.
            _cfg.Commands.Add("Clear List", new CommandData("Clear the List Sample", true, false, null, -1));
            _cfg.Commands.Add("Add Item into List", new CommandData("Add an integer to List Sample", true, true, new[] { "New value" }, -1));
            _cfg.Commands.Add("Remove Item from List", new CommandData("Remove an integer from List Sample", true, true, new[] { "Index" }, -1));
        }

        private void objList_CheckedChanged(object sender, EventArgs e)
        {
            if (objList.Checked)
                propertyGrid1.SelectedObject = _list;
        }

        private void clearList_Click(object sender, EventArgs e)
        {
            _list.Clear();
        }

        private void listAddRandom10_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                _list.Add(_r.Next());
            }
        }

        void initStruct()
        {
            _struct = new TestStruct();
            _struct.Text = "ABC";
            _struct.Long = 14319825348169351L;
            _struct.LongLongLong = new BigInteger(new byte[] { 42, 0xfb, 3, 66, 33, 70, 123, 100, 231, 29, 56, 0xb1, 33, 95, 152, 0xbe, 0xf0, 3, 0, 0xff, 0x60, 0x17, 0xd4, 0x3b, 0x58, 0x42, 0x22, 0x01, 0xc7, 0x41, 0x4d, 3, 0xc8, 0x23, 0x30, 0x33, 120, 8, 0xce });

            _cfg.Objects.Add("Struct Sample", _struct);
        }

        private void objStruct_CheckedChanged(object sender, EventArgs e)
        {
            // SelectedObject is typed object, so the struct is boxed. Edits in the grid change
            // that boxed copy, not the _struct field.
            if (objStruct.Checked)
                propertyGrid1.SelectedObject = _struct;
        }
    }
}
