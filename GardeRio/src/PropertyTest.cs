/*
 * A form that saves a TestType built from the text box, the numeric box and the check box, and
 * loads it back. A serialization controller, chosen with the combo box, does the writing and
 * reading, to a plain or an AES-encrypted file. Changing the selection replaces controller and ext
 * together. Every save or load builds its file name as "TEST_OUTPUT." plus ext, with ".AES" added
 * for the encrypted pair. A load writes the fields back to the controls only when the controller
 * returns an object. TestType supplies both ISerializable keyed data and public fields, so each
 * controller type can read and write it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization;
using BradaRex.FileSystem.PropertyController;
using BradaRex.Encryption;

namespace GardeRio
{
    public class PropertyTest : Form
    {

        private Button btnSave;
        private Button btnLoad;
        private Button btnDecLoad;
        private Button btnEncSave;
        private ComboBox cmbProperty;

        //key must be 16 bytes ,24 bytes or 32 bytes length ASCII character bytes
        //you must create and store the original key by yourself.
        private readonly byte[] KEY = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// The controller and ext must always be swapped as a pair, or a file would be written in
        /// one format under another format's name.
        /// </summary>
        private IPropertyController<TestType> controller;
        /// <summary>
        /// For example, the Soap item gives "TEST_OUTPUT.SOAP.XML" for a plain save and
        /// "TEST_OUTPUT.SOAP.XML.AES" for an encrypted one.
        /// </summary>
        private string ext;

        public PropertyTest()
        {
            this.InitializeComponent();
            // Matches combo index 0, so save and load work before the user picks a format; the
            // combo starts with no selection.
            this.controller = new BradaRex.FileSystem.PropertyController.XMLPropertyController<TestType>();
            this.ext = "XML";
        }

        private void cmbProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cases follow the order of cmbProperty items: XML, Soap, Binary, JSON. Reordering the
            // items needs the cases reordered; any other index keeps the previous format.
            switch (this.cmbProperty.SelectedIndex)
            {
                case 0:
                    this.controller = new BradaRex.FileSystem.PropertyController.XMLPropertyController<TestType>();
                    this.ext = "XML";
                    break;
                case 1:
                    this.controller = new BradaRex.FileSystem.PropertyController.SoapPropertyController<TestType>();
                    // A distinct extension keeps SOAP files from overwriting plain XML ones.
                    this.ext = "SOAP.XML";
                    break;
                case 2:
                    this.controller = new BradaRex.FileSystem.PropertyController.BinaryPropertyController<TestType>();
                    this.ext = "BIN";
                    break;
                case 3:
                    this.controller = new BradaRex.FileSystem.PropertyController.JSONPropertyController<TestType>();
                    this.ext = "JSON";
                    break;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            TestType t = new TestType(this.Doc.Text, this.Number.Value, this.Flag.Checked);
            // Passing null for the encryptor and the key writes the file without encryption.
            this.controller.SaveProperty(t, "TEST_OUTPUT." + this.ext, true, null, null);

        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // Reads the file named for the format selected now, so it must have been saved under
            // the same selection.
            TestType t = this.controller.LoadProperty("TEST_OUTPUT." + this.ext, null, null);
            // A null result leaves every control as it was.
            if (t == null)
                return;
            this.Doc.Text = t._doc;
            // NumericUpDown throws ArgumentOutOfRangeException if a loaded value lies outside
            // Number's Minimum and Maximum.
            this.Number.Value = t._number;
            this.Flag.Checked = t._flag;

        }

        private void btnEncSave_Click(object sender, EventArgs e)
        {
            TestType t = new TestType(this.Doc.Text, this.Number.Value, this.Flag.Checked);
            // The ".AES" suffix keeps encrypted output apart from the plain file; loading it needs
            // the same KEY.
            this.controller.SaveProperty(t, "TEST_OUTPUT." + this.ext + ".AES", true, new AESEncryptor(), KEY);
        }

        private void btnDecLoad_Click(object sender, EventArgs e)
        {
            // This is the same path as btnLoad_Click, but the encryptor and KEY must match those
            // used by btnEncSave_Click for the file to be read.
            TestType t = this.controller.LoadProperty("TEST_OUTPUT." + this.ext + ".AES", new AESEncryptor(), KEY);
            if (t == null)
                return;
            // The fields are copied in the same order as in btnLoad_Click; the same range rule
            // applies to Number.
            this.Doc.Text = t._doc;
            this.Number.Value = t._number;
            this.Flag.Checked = t._flag;

        }

        private IContainer components = null;
        private GroupBox groupBox1;
        private CheckBox Flag;
        private NumericUpDown Number;
        private TextBox Doc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Flag = new System.Windows.Forms.CheckBox();
            this.Number = new System.Windows.Forms.NumericUpDown();
            this.Doc = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnDecLoad = new System.Windows.Forms.Button();
            this.btnEncSave = new System.Windows.Forms.Button();
            this.cmbProperty = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Number)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Flag);
            this.groupBox1.Controls.Add(this.Number);
            this.groupBox1.Controls.Add(this.Doc);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(368, 200);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "properties (string, double, and boolean)";
            // 
            // Flag
            // 
            this.Flag.AutoSize = true;
            this.Flag.Location = new System.Drawing.Point(224, 168);
            this.Flag.Name = "Flag";
            this.Flag.Size = new System.Drawing.Size(73, 19);
            this.Flag.TabIndex = 2;
            this.Flag.Text = "boolean";
            this.Flag.UseVisualStyleBackColor = true;
            // 
            // Number
            // 
            this.Number.DecimalPlaces = 3;
            this.Number.Increment = new decimal(new int[] {
            9876,
            0,
            0,
            65536});
            this.Number.Location = new System.Drawing.Point(8, 168);
            this.Number.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            196608});
            this.Number.Minimum = new decimal(new int[] {
            1215752191,
            23,
            0,
            -2147287040});
            this.Number.Name = "Number";
            this.Number.Size = new System.Drawing.Size(208, 25);
            this.Number.TabIndex = 1;
            this.Number.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Doc
            // 
            this.Doc.Location = new System.Drawing.Point(8, 24);
            this.Doc.MaxLength = 2000000000;
            this.Doc.Multiline = true;
            this.Doc.Name = "Doc";
            this.Doc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Doc.Size = new System.Drawing.Size(352, 136);
            this.Doc.TabIndex = 0;
            this.Doc.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(208, 216);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "SAVE";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(296, 216);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(75, 23);
            this.btnLoad.TabIndex = 3;
            this.btnLoad.Text = "LOAD";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnDecLoad
            // 
            this.btnDecLoad.Location = new System.Drawing.Point(296, 248);
            this.btnDecLoad.Name = "btnDecLoad";
            this.btnDecLoad.Size = new System.Drawing.Size(75, 40);
            this.btnDecLoad.TabIndex = 4;
            this.btnDecLoad.Text = "Decrypt LOAD";
            this.btnDecLoad.UseVisualStyleBackColor = true;
            this.btnDecLoad.Click += new System.EventHandler(this.btnDecLoad_Click);
            // 
            // btnEncSave
            // 
            this.btnEncSave.Location = new System.Drawing.Point(208, 248);
            this.btnEncSave.Name = "btnEncSave";
            this.btnEncSave.Size = new System.Drawing.Size(75, 40);
            this.btnEncSave.TabIndex = 5;
            this.btnEncSave.Text = "Encrypt SAVE";
            this.btnEncSave.UseVisualStyleBackColor = true;
            this.btnEncSave.Click += new System.EventHandler(this.btnEncSave_Click);
            // 
            // cmbProperty
            // 
            this.cmbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProperty.FormattingEnabled = true;
            this.cmbProperty.Items.AddRange(new object[] {
            "XML",
            "Soap",
            "Binary",
            "JSON"});
            this.cmbProperty.Location = new System.Drawing.Point(16, 256);
            this.cmbProperty.Name = "cmbProperty";
            this.cmbProperty.Size = new System.Drawing.Size(184, 23);
            this.cmbProperty.TabIndex = 6;
            this.cmbProperty.SelectedIndexChanged += new System.EventHandler(this.cmbProperty_SelectedIndexChanged);
            // 
            // PropertyTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(385, 321);
            this.Controls.Add(this.cmbProperty);
            this.Controls.Add(this.btnEncSave);
            this.Controls.Add(this.btnDecLoad);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox1);
            this.Name = "PropertyTest";
            this.Text = "PropertyTest";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Number)).EndInit();
            this.ResumeLayout(false);

        }
    }


    [Serializable]
    public class TestType : ISerializable
    {

        /// <summary>
        /// The values are stored as given; doc is not checked, so a null text stays null.
        /// </summary>
        public TestType(string doc, decimal number, bool flag)
        {
            this._doc = doc;
            this._number = number;
            this._flag = flag;
        }

        /// <summary>
        /// Public and empty for serializers that create the object first and then fill its public
        /// fields.
        /// </summary>
        public TestType()
        {
        }

        /// <summary>
        /// Keys must match those written in GetObjectData; renaming one side breaks reading files
        /// already saved.
        /// </summary>
        public TestType(SerializationInfo info, StreamingContext context)
        {
            this._doc = info.GetString("doc");
            this._number = info.GetDecimal("number");
            this._flag = info.GetBoolean("flag");
        }

        /// <summary>
        /// It writes exactly three named entries. A type whose constructor reads a key that was not
        /// written here fails when the object is deserialized.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("doc", this._doc);
            info.AddValue("number", this._number);
            info.AddValue("flag", this._flag);

        }

        /// <summary>
        /// A new field must also be added to GetObjectData and the deserialization constructor.
        /// </summary>
        public string _doc;
        public decimal _number;
        public bool _flag;
    }
}
