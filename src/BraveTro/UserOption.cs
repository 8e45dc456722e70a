/*
 * Builds a dialog that edits packed option bits of the target's user-option structure.
 * InitUserOptionItems turns the chip description's option list into Options, and each option owns
 * a run of consecutive bit positions across 32-bit words. The constructor copies the current
 * structure into ValueDefault and stacks one name panel and one value panel per enabled option.
 * Each control's starting state comes from GetDefaultOptionValue, which gathers that option's bits
 * from ValueDefault. On OK, GetOptionValueFromUI scatters the chosen values back into the words,
 * each word is repacked with complemented bytes, and the result replaces the structure in
 * Main.UIFileInfo before Main.GlobalFileInfo is updated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarraFen;

namespace BraveTro
{
    public partial class UserOption : Form
    {
        #region 结构体
        /// <summary>
        /// One option as built by InitUserOptionItems. Position p in BitIndex means bit p % 32 of
        /// word p / 32, and bit j of the option's value maps to BitIndex[j].
        /// </summary>
        public struct Option
        {
            public string Name;
            public bool Enabled;
            public string Description;
            public uint BitOffset;
            public uint[] BitIndex;
            public uint ItemCount;
            /// <summary>
            /// Keeps disabled entries too, so Items.Count can exceed the number of controls
            /// created, and panel heights are computed from Items.Count.
            /// </summary>
            public List<OptionItems> Items;
        }
        /// <summary>
        /// ControlType "textbox" gives a hexadecimal text box; any other value gives a radio button
        /// whose Value is written when it is checked.
        /// </summary>
        public struct OptionItems
        {
            public string Name;
            public string ControlType;
            public bool Enabled;
            public uint Value;
            public string Text;
        }
        #endregion
        #region 变量
        /// <summary>
        /// Pixel width of the name column; value panels start just to its right.
        /// </summary>
        private int ColumnWidth = 200;
        /// <summary>
        /// Top-left corner of the first option row; each later row starts where
        /// InsertNewOptionItems said the previous one ended.
        /// </summary>
        private Point PanelInitLocation = new Point(5, 50);
        private List<Option> Options = new List<Option>();
        /// <summary>
        /// Current user-option structure as 32-bit words, read once in the constructor.
        /// </summary>
        private uint[] ValueDefault;
        #endregion
        #region 构造函数
        public UserOption()
        {
            InitializeComponent();
            InitUserOptionItems();
            // Must be set before the loop below, because each InsertNewOptionItems call reads it
            // through GetDefaultOptionValue.
            ValueDefault = Main.BytesToUInt32Array(StructConvertByte.StructToBytes(Main.UIFileInfo.Items.TargetUserOption));
            Point loc = PanelInitLocation;
            // Disabled options get no panels, so GetOptionValueFromUI finds nothing for them and
            // leaves their bits unchanged.
            foreach (Option opt in Options)
            {
                if (opt.Enabled)
                {
                   // Passing the returned point into the next call stacks the rows vertically.
                   loc = InsertNewOptionItems(opt, loc);
                }
            }
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// Adds the name and value panels for one option and returns where the next row starts,
        /// also moving OK and Cancel just below this row. Example: an option with 3 items at (5,
        /// 50) gets panels 85 pixels high, returns (5, 134) and puts the buttons at Y 139.
        /// </summary>
        private Point InsertNewOptionItems(Option opt,Point InitLocation)
        {
            Point p = new Point();
            Panel namePanel = new Panel();
            Controls.Add(namePanel);
            namePanel.Location = InitLocation;
            namePanel.Width = ColumnWidth;
            namePanel.Height = 10 + opt.Items.Count * 25;
            namePanel.BackColor = System.Drawing.Color.White;
            namePanel.BorderStyle = BorderStyle.FixedSingle;
            Label label = new Label();
            label.Text = opt.Name;
            namePanel.Controls.Add(label);
            label.AutoSize = true;

            Panel valuePanel = new Panel();
            Controls.Add(valuePanel);
            // This Name is the key GetOptionValueFromUI looks up through FindControl; the name
            // panel has no Name.
            valuePanel.Name = opt.Name;
            // The -1 makes the two single-pixel borders overlap.
            valuePanel.Location = new Point(InitLocation.X + namePanel.Width-1, InitLocation.Y);
            // Fills the rest of the form's outer width, less a 10-pixel margin.
            valuePanel.Width = Size.Width - ColumnWidth - InitLocation.X-10;
            valuePanel.Height = 10 + opt.Items.Count * 25;
            valuePanel.BackColor = System.Drawing.Color.White;
            valuePanel.BorderStyle = BorderStyle.FixedSingle;
            Point itemLocation = new Point(5, 5);
            // One value serves every control in this panel: the text box shows it, and the radio
            // button whose Value equals it starts checked; if no item matches, none is checked.
            uint CurOptionValue = GetDefaultOptionValue(opt);
            for (int i = 0; i < opt.Items.Count; i++)
            {   
                // Controls are made only for enabled items and in Items order;
                // GetOptionValueFromUI relies on this to map a control's position back to an item.
                if(opt.Items[i].Enabled)
                {
                    if (opt.Items[i].ControlType == "textbox")
                    {
                        TextBox textBox = new TextBox();
                        textBox.Name = opt.Items[i].Name;
                        textBox.Location = itemLocation;
                        textBox.Width = 100;
                        textBox.MaxLength = 2;
                        textBox.TextAlign = HorizontalAlignment.Center;
                        // Lowercase hexadecimal without prefix, so 10 shows as "a".
                        textBox.Text = Convert.ToString(CurOptionValue, 16);
                        valuePanel.Controls.Add(textBox);
                    }
                    else
                    {
                        RadioButton radioButton = new RadioButton();
                        radioButton.Text = opt.Items[i].Text;
                        radioButton.Name = opt.Items[i].Name;
                        radioButton.Location = itemLocation;
                        radioButton.Width = valuePanel.Width - itemLocation.X;
                        if (CurOptionValue == opt.Items[i].Value)
                            radioButton.Checked = true;
                        valuePanel.Controls.Add(radioButton);
                    }
                    // Rows advance only for created controls, so disabled items leave no gap.
                    itemLocation.Y += 25;
                }
            }
            p.X = InitLocation.X;
            // Steps back one pixel so the row borders overlap, as the columns do.
            p.Y = InitLocation.Y + namePanel.Height-1;
            button_OK.Location = new System.Drawing.Point(button_OK.Location.X, p.Y +5);
            button_Cancel.Location = new System.Drawing.Point(button_Cancel.Location.X, p.Y + 5);
            return p;
        }
        /// <summary>
        /// Gathers bit j of the result from position BitIndex[j] of ValueDefault. Example: BitIndex
        /// {33, 34} reads bits 1 and 2 of ValueDefault[1]; if only bit 2 is set, the result is 2.
        /// </summary>
        private uint GetDefaultOptionValue(Option opt)
        {
            uint tempValue = 0;
            uint ReturnValue = 0;
            for (int j = 0; j < opt.BitIndex.Length; j++)
            {
                uint Offset = opt.BitIndex[j] / 32;
                uint BitIndex = opt.BitIndex[j] % 32;
                tempValue = (ValueDefault[Offset] >> (int)BitIndex) & 0x01;
                ReturnValue |= tempValue << j;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Writes the UI selections back into curOptionValue, changing only bits owned by an option
        /// that has a panel. An empty or non-hexadecimal textbox returns false before
        /// curOptionValue is touched.
        /// </summary>
        private bool GetOptionValueFromUI(ref UInt32[] curOptionValue)
        {
            //clear bit
            uint bitValue = 0;
            uint[] OptionValue = new uint[curOptionValue.Length];
            // Marks every position owned by an option that has a panel, so the final loop replaces
            // exactly those bits.
            uint[] bitMask = new uint[curOptionValue.Length];
            foreach (Option opt in Options)
            {
                Panel panel = (Panel)FindControl(this, opt.Name);
                // Reset per option; if no radio button of an option is checked, 0 is written.
                bitValue = 0;
                if (panel != null)
                { 
                    for (int index = 0; index < panel.Controls.Count; index++)
                    {
                        if (panel.Controls[index].GetType() == typeof(RadioButton))
                        {
                            if (((RadioButton)panel.Controls[index]).Checked)
                            {
                                // Counts enabled items only, so i equals index at the item that
                                // produced this radio button. Example: items A (disabled), B, C
                                // with C checked: control index 1 matches C, the second enabled
                                // item.
                                int i = 0;
                                foreach (OptionItems item in opt.Items)
                                {
                                    if (item.Enabled)
                                    {
                                        if (i == index)
                                            bitValue = item.Value;
                                        ++i;
                                    }                   
                                }
                            }
                        }
                        else if (panel.Controls[index].GetType() == typeof(TextBox))
                        {
                            TextBox textBox = (TextBox)panel.Controls[index];
                            if (string.IsNullOrEmpty(textBox.Text))
                                return false;
                            try
                            {
                                bitValue = Convert.ToUInt32(textBox.Text, 16);
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                    // Inverse of GetDefaultOptionValue: bit j of bitValue goes to BitIndex[j].
                    // Higher bits are dropped, so "ff" typed for a 3-bit option writes 7.
                    for (int j = 0; j < opt.BitIndex.Length; j++)
                    {
                        uint Offset = opt.BitIndex[j] / 32;
                        uint BitIndex = opt.BitIndex[j] % 32;
                        OptionValue[Offset] |= ((bitValue >> j) & 0x01) << (int)BitIndex;
                        bitMask[Offset] |= 0x01u << (int)BitIndex;
                    }
                }
            }
            // Clears and then sets, so bits outside every shown option keep their old value.
            for(int i = 0;i< curOptionValue.Length;i++)
            {
                curOptionValue[i] &= ~bitMask[i];
                curOptionValue[i] |= OptionValue[i];
            }
            return true;
        }
        /// <summary>
        /// Uses the ControlCollection string indexer, which looks only at direct children and
        /// returns null when no child has that name.
        /// </summary>
        private Control FindControl(Control control, string controlName)
        {
            return control.Controls[controlName];
        }
        private void InitUserOptionItems()
        {
            List<JsonReader.ChipFileReader.Option> OptionList = Main.GlobalJsonData.chipFileReader.jsonChipInfo.UserOptionList;
            // Rebuilt from scratch on every call.
            Options = new List<Option>();
            foreach (JsonReader.ChipFileReader.Option option in OptionList)
            {
                Option curoption = new Option();
                OptionItems opItem = new OptionItems();
                curoption.Name = option.strName;
                // bytes[0] times 32 plus bits[0] gives the first position, and the option covers
                // bits[0] through bits[1]. Example: bits {3, 5} with bytes[0] = 1 give BitOffset
                // 35 and BitIndex {35, 36, 37}.
                curoption.BitOffset = (uint)option.bits[0] + (uint)option.bytes[0]*32;
                curoption.ItemCount = option.nItemNumber;
                curoption.BitIndex = new uint[option.bits[1]-option.bits[0]+1];
                curoption.Enabled = option.bEnable;
                for(uint i =0;i< curoption.BitIndex.Length;i++)
                {
                    curoption.BitIndex[i] = i + curoption.BitOffset;             
                }
                curoption.Items = new List<OptionItems>();
                foreach(JsonReader.ChipFileReader.OptionItem item in option.itemList)
                {        
                    opItem = new OptionItems();
                    opItem.ControlType = item.strControlType;
                    opItem.Text = item.strAnnotation;
                    opItem.Value = item.bValue;
                    // The option name joined with the item value; GetOptionValueFromUI matches
                    // controls by position, not by these names.
                    opItem.Name = String.Format("{0}_{1}", curoption.Name, opItem.Value);
                    opItem.Enabled = item.bEnable;
                    curoption.Items.Add(opItem);
                }
                Options.Add(curoption);
            }         
        }
        #endregion
        #region 事件响应函数

        private void button_OK_Click(object sender, EventArgs e)
        {
            // OptionValue is the same array as ValueDefault, so the steps below change
            // ValueDefault in place.
            UInt32[] OptionValue = ValueDefault;
            if(GetOptionValueFromUI(ref OptionValue))
            {
                // Byte 0 keeps bits 0-7, byte 1 becomes its complement, byte 2 takes bits 16-23
                // and byte 3 its complement, so any option bits in 8-15 or 24-31 are replaced.
                // Example: 0x00A50012 becomes 0x5AA5ED12.
                for (int i = 0; i < OptionValue.Length; i++)
                {
                    byte data0 = (byte)OptionValue[i];
                    byte nData0 = (byte)~data0;
                    byte data1 = (byte)(OptionValue[i] >> 16);
                    byte nData1 = (byte)~data1;
                    OptionValue[i] = (uint)data0 | (uint)nData0 << 8 | (uint)data1 << 16 | (uint)nData1 << 24;
                }
                // Reverses the constructor's conversion: words to bytes, then bytes to the
                // structure.
                Main.UIFileInfo.Items.TargetUserOption = (Target_UserOption)StructConvertByte.BytesToStruct(Main.UInt32ArrayToBytes(OptionValue), typeof(Target_UserOption));
            }
            // This runs whether or not the UI values were accepted. An empty or non-hexadecimal
            // textbox leaves TargetUserOption as it was.
            Main.GlobalFileInfo = Main.UIFileInfo;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without changing either file info.
            Close();
        }
        #endregion
    }
}
