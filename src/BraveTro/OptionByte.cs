/*
 * Shows a dialog for editing the target's option bytes. Option definitions come from the loaded
 * chip JSON, and the current values come from the option-byte struct in Main.UIFileInfo. Each
 * option is a field made of consecutive absolute bit positions across 32-bit words. The
 * constructor reads each field's current value and builds a name panel plus a panel of radio
 * buttons or a hex text box, stacking one row per option. On OK, the chosen values are written
 * back into those bit positions, each word is re-encoded with complement bytes, and the result is
 * stored back into the struct before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GarraFen;

namespace BraveTro
{
    public partial class OptionByte:Form
    {
        public OptionByte()
        {
            // This must run first: InsertNewOptionItems moves button_OK and button_Cancel, so they
            // have to exist already.
            InitializeComponent();//初始化UI

            InitOptionItems();//获取Option_Bytes选项列表

            //获取配置文件中的默认option_bytes值
            ValueDefault = Main.BytesToUInt32Array(StructConvertByte.StructToBytes(Main.UIFileInfo.Items.TargetOptionByte));

            // Each InsertNewOptionItems call returns the top-left corner for the next option, so
            // enabled options stack downward from (5, 50) in Options order. ValueDefault must be
            // set before this loop because GetDefaultOptionValue reads it.
            Point loc = PanelInitLocation;//起始位置
            //显示每个选项列表
            foreach (var opt in Options)
            {
                // Disabled options get no panels. GetOptionValueFromUI then finds no panel for
                // them and leaves their bits unchanged.
                if(opt.Enabled)//根据配置文件决定是否显示该选项
                {
                    //根据选项信息开始构建UI
                    loc = InsertNewOptionItems(opt, loc);
                }
            }

        }

        /// <summary>
        /// 插入新的Option_Bytes配置列表
        /// </summary>
        private Point InsertNewOptionItems(Option opt, Point InitLocation)
        {
            Point returnLocation = new Point();

            //创建Option_Bytes名称显示控件
            Panel panelName = new Panel();
            Controls.Add(panelName);
            panelName.Location = InitLocation;
            panelName.Width = ColumnWidth;
            // The height counts every item, enabled or not, at 25 pixels each plus 10 of padding;
            // for example, three items give a height of 85.
            panelName.Height = 10 + opt.Items.Count * 25;
            panelName.BackColor = Color.White;
            panelName.BorderStyle = BorderStyle.FixedSingle;

            Label lbl_Name = new Label();
            lbl_Name.Text = opt.Name;
            panelName.Controls.Add(lbl_Name);
            lbl_Name.AutoSize = true;

            //创建Option_Bytes设置面板
            Panel panelOptionItems = new Panel();
            Controls.Add(panelOptionItems);
            // The panel is named after the option so GetOptionValueFromUI can find it again
            // through FindControl.
            panelOptionItems.Name = opt.Name;
            // The -1 overlaps the two panels' borders so they share one line. The -1 in
            // returnLocation.Y does the same vertically.
            panelOptionItems.Location = new Point(InitLocation.X + panelName.Width - 1, InitLocation.Y);
            // The panel fills the rest of the form's width, keeping a 10-pixel right margin.
            panelOptionItems.Width = Size.Width - ColumnWidth - InitLocation.X - 10;
            panelOptionItems.Height = 10 + opt.Items.Count * 25;
            panelOptionItems.BackColor = Color.White;
            panelOptionItems.BorderStyle = BorderStyle.FixedSingle;

            Point itemLocation = new Point(5, 5);

            //默认Option_Bytes值
            uint defaultOptionValue = GetDefaultOptionValue(opt);

            for (int i = 0; i < opt.Items.Count; i++)
            {
                // Disabled items get neither a control nor a row. As a result, a control's index
                // in the panel equals the item's position among enabled items, which
                // GetOptionValueFromUI relies on.
                if (opt.Items[i].Enabled)
                {
                    if (opt.Items[i].ControlType == "textbox")
                    {
                        TextBox text = new TextBox();
                        text.Name = opt.Items[i].Name;
                        text.Location = itemLocation;
                        text.Width = 100;
                        text.MaxLength = 2;
                        text.TextAlign = HorizontalAlignment.Center;
                        // Shows the whole field value in lowercase hex; MaxLength 2 limits what
                        // the user can type to two hex digits.
                        text.Text = Convert.ToString(defaultOptionValue, 16);
                        panelOptionItems.Controls.Add(text);
                    }
                    else
                    {
                        // All radio buttons of one option share this panel, so WinForms treats
                        // them as a single exclusive group.
                        RadioButton radio = new RadioButton();
                        radio.Text = opt.Items[i].Text;
                        radio.Name = opt.Items[i].Name;
                        radio.Location = itemLocation;
                        radio.Width = panelOptionItems.Width - itemLocation.X;
                        //由当前的Option_Bytes值决定谁被选中
                        if (defaultOptionValue == opt.Items[i].Value)
                        {
                            radio.Checked = true;
                        }
                        panelOptionItems.Controls.Add(radio);
                    }
                    itemLocation.Y += 25;
                }
            }

            returnLocation.X = InitLocation.X;
            // Continuing the example, a panel at Y 50 with three items returns Y 134 for the next
            // option.
            returnLocation.Y = InitLocation.Y + panelName.Height - 1;

            // The buttons follow the last panel placed, 5 pixels below it.
            button_OK.Location = new Point(button_OK.Location.X, returnLocation.Y + 5);
            button_Cancel.Location = new Point(button_Cancel.Location.X, returnLocation.Y + 5);

            return returnLocation;
        }

        /// <summary>
        /// 获取当前Option_Bytes默认值
        /// </summary>
        /// <returns></returns>
        private uint GetDefaultOptionValue(Option opt)
        {
            // Bit i of the result is the bit at absolute position BitIndex[i], found as word
            // position / 32 and bit position % 32. For example, BitIndex {33, 34} with
            // ValueDefault[1] = 0x4 gives bit 0 = 0 and bit 1 = 1, so the result is 2.
            uint tempValue = 0;
            uint actualValue = 0;
            for (int i = 0; i < opt.BitIndex.Length; i++)
            {
                uint regindex = opt.BitIndex[i] / 32;
                uint bitindex = opt.BitIndex[i] % 32;
                tempValue = (ValueDefault[regindex] >> (int)bitindex) & 0x01;
                actualValue |= tempValue << i;
            }
            return actualValue;
        }

        /// <summary>
        /// 通过界面UI获取当前Option_Bytes的设置
        /// </summary>
        private bool GetOptionValueFromUI(ref uint[] curOptionValue)
        {
            //Option_Bytes数组清零
            uint tempValue = 0;
            // These arrays collect the new bits and a mask of every bit position owned by a
            // displayed option. curOptionValue is not touched until every panel has been read, so
            // a false return leaves it as it was.
            uint[] actualValue = new uint[curOptionValue.Length];
            uint[] actualMask = new uint[curOptionValue.Length];

            foreach (var opt in Options)
            {
                Panel panel = (Panel)FindControl(this, opt.Name);
                // tempValue is reset for each option, so an option with no radio button checked is
                // written as 0.
                tempValue = 0;
                if (panel != null)
                {
                    for (int p = 0; p < panel.Controls.Count; p++)
                    {
                        if (panel.Controls[p].GetType() == typeof(RadioButton))
                        {
                            if (((RadioButton)panel.Controls[p]).Checked)//Radio控件选中,获取其设置值
                            {
                                // Controls were added one per enabled item in order, so this loop
                                // counts only enabled items to find the one matching control index
                                // p.
                                int radioIndex = 0;
                                foreach (var item in opt.Items)
                                {
                                    if (item.Enabled)
                                    {
                                        if (radioIndex == p)
                                        {
                                            tempValue = item.Value;
                                        }
                                        radioIndex++;
                                    }
                                }
                            }
                        }
                        if (panel.Controls[p].GetType() == typeof(TextBox))
                        {
                            TextBox text = (TextBox)panel.Controls[p];
                            if (text.Text == null) return false;
                            try
                            {
                                // Text that is not valid hex makes the whole method return false.
                                tempValue = Convert.ToUInt32(text.Text, 16);
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                    // This is the inverse of GetDefaultOptionValue. Only the low BitIndex.Length
                    // bits of tempValue are copied; any higher bits are dropped.
                    for (int i = 0; i < opt.BitIndex.Length; i++)
                    {
                        uint regindex = opt.BitIndex[i] / 32;
                        uint bitindex = opt.BitIndex[i] % 32;
                        actualValue[regindex] |= ((tempValue >> i) & 0x01) << (int)bitindex;
                        actualMask[regindex] |= 0x01u << (int)bitindex;
                    }
                }
            }

            // Bits not owned by any displayed option keep their previous values.
            for (int i = 0; i < curOptionValue.Length; i++)
            {
                curOptionValue[i] &= ~actualMask[i];    //清除当前设置的位
                curOptionValue[i] |= actualValue[i];    //保留没有清除的位
            }

            return true;
        }

        private Control FindControl(Control control, string controlName)
        {
            // Only direct children are searched. The string indexer returns null when no child has
            // that name, and the caller checks for that.
            return control.Controls[controlName];
        }

        /// <summary>
        /// 初始化所有的Option_Bytes列表
        /// </summary>
        private void InitOptionItems()
        {
            var cfgOptionItems = Main.GlobalJsonData.chipFileReader.jsonChipInfo.OptionList;
            Options = new List<Option>();
            foreach (var option in cfgOptionItems)
            {
                Option oneOpt = new Option();
                OptionItems oneOptItem = new OptionItems();
                oneOpt.Name = option.strName;
                // bytes[0] is used as a 32-bit word index and bits as an inclusive range within
                // that word. For example, bits {2, 4} with bytes {1} give BitOffset 34 and
                // BitIndex {34, 35, 36}.
                oneOpt.BitOffset = (uint)(option.bits[0] + option.bytes[0] * 32);
                oneOpt.ItemCount = option.nItemNumber;
                oneOpt.BitIndex = new uint[option.bits[1] - option.bits[0] + 1];

                oneOpt.Enabled = option.bEnable;
                for (uint i = 0; i < oneOpt.BitIndex.Length; i++)
                {
                    oneOpt.BitIndex[i] = i + oneOpt.BitOffset;
                }

                oneOpt.Items = new List<OptionItems>();
                foreach (var item in option.itemList)
                {
                    oneOptItem = new OptionItems();
                    oneOptItem.ControlType = item.strControlType;
                    oneOptItem.Text = item.strAnnotation;
                    oneOptItem.Value = item.bValue;
                    // Item names combine the option name and the item value; for example, option
                    // "Foo" with value 3 becomes "Foo_3".
                    oneOptItem.Name = string.Format("{0}_{1}", oneOpt.Name, oneOptItem.Value);
                    oneOptItem.Enabled = item.bEnable;
                    oneOpt.Items.Add(oneOptItem);
                }

                Options.Add(oneOpt);
            }

        }

        #region Option_Bytes设置选项

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;

        public struct Option
        {
            public string Name;
            public bool Enabled;
            public string Description;
            public uint BitOffset;
            public uint[] BitIndex;
            public uint ItemCount;
            public List<OptionItems> Items;
        }
        public struct OptionItems
        {
            public string Name;
            public string ControlType;
            public bool Enabled;
            public uint Value;
            public string Text;
        }

        /// <summary>
        /// Option Byte列表宽度
        /// </summary>
        private int ColumnWidth = 200;

        /// <summary>
        /// 面板的初始位置
        /// </summary>
        private Point PanelInitLocation = new Point(5, 50);

        /// <summary>
        /// 所有要配置的Option Byte
        /// </summary>
        private List<Option> Options = new List<Option>();

        /// <summary>
        /// Holds one uint per 32-bit word of the Target_OptionByte struct's bytes. It is filled in
        /// the constructor and read by GetDefaultOptionValue.
        /// </summary>
        private uint[] ValueDefault;


        /// <summary>
        /// 设置按钮单击处理
        /// 将UI设置的Option_Bytes值传给主界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // OptionValue refers to the same array as ValueDefault, so the merge and encoding
            // below change ValueDefault itself.
            uint[] OptionValue = ValueDefault;
            //获取需要更改的值
            if (GetOptionValueFromUI(ref OptionValue))
            {
                for (int i = 0; i < OptionValue.Length; i++)
                {
                    // Each word keeps only its byte 0 and byte 2, and each is followed by its
                    // complement. For example, 0x00A50012 becomes 0x5AA5ED12.
                    byte data0 = (byte)OptionValue[i];
                    byte nData0 = (byte)(~data0);
                    byte data1 = (byte)(OptionValue[i] >> 16);
                    byte nData1 = (byte)(~data1);
                    OptionValue[i] = (uint)(data0 | (nData0 << 8) | (data1 << 16) | (nData1 << 24));
                }
                //将新的Option_Bytes更新
                Main.UIFileInfo.Items.TargetOptionByte = (Target_OptionByte)StructConvertByte.BytesToStruct(Main.UInt32ArrayToBytes(OptionValue), typeof(Target_OptionByte));
            }

            // This line runs whether or not the UI values parsed, so after a failed parse the
            // unchanged struct is copied to the global info.
            Main.GlobalFileInfo = Main.UIFileInfo;

            this.Close();
        }

        /// <summary>
        /// Closes the form without writing anything back.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
