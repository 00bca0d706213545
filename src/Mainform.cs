/*
 * Talks to a meter over a serial port at 2400 baud, 8 data bits and even parity. Buttons send
 * seven-byte command frames, and received bytes are assembled into report frames of three types.
 * The serial event handler collects bytes in PortRecevidPkg and, once a frame reaches its defined
 * length, copies its body into Meter_ReportBuff and raises a ready flag there. A 10 ms timer,
 * started on connect, moves to the UI thread, clears that flag and decodes the BCD fields into the
 * Pkg_ values, then shows them and, when Data Save is ticked, appends a CSV row. Disconnecting or
 * closing the form stops the timer, closes the port and drops the log writer.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Timers;

namespace UFC_GUI
{
    public partial class Mainform : Form
    {
        /// <summary>
        /// CSV writer. It is closed after every row but left non-null, so CreateLogFile runs again
        /// only after a disconnect sets it to null or the file has disappeared.
        /// </summary>
        StreamWriter LogFile;
        string LogFileName;

        /// <summary>
        /// Null while disconnected; InitParserTimer creates it on connect.
        /// </summary>
        private System.Timers.Timer ParserTimer = null;
        private string SaveLog = "";
        /// <summary>
        /// 0 or 1, copied from the mode combo box index; sent as the payload of the mode switch
        /// command.
        /// </summary>
        private byte SensorMode = 0;

        /// <summary>
        /// Opcodes go in the fourth byte of a command frame. 0xE5 arrives from the meter as a
        /// single acknowledgement byte.
        /// </summary>
        const int OPCODE_CLEAR_VOLUME = 0x5A;
        const int OPCODE_READ_SENSOR = 0x5B;
        const int OPCODE_MODE_SWITCH = 0x5C;
        const int OPCODE_RESET = 0x5D;
        const int OPCODE_BACK_ACK = 0xE5;

        const int CMD_HEAD_First = 0xFE;
        const int CMD_HEAD_SECOND = 0xFE;
        const int CMD_START = 0x11;
        const int CMD_STOP = 0x16;

        /// <summary>
        /// A report frame starts with 0x3C and then one of the three report type bytes. 0x0B, 0x0C
        /// and 0x0D are field tags that the parser checks inside the body.
        /// </summary>
        const int Pkg_Head_1 = 0x3C;   //pkg head
        const int Pkg_Head_Report_1 = 0x96;
        const int Pkg_Head_Report_2 = 0x32;
        const int Pkg_Head_Report_3 = 0x64;
        const int Pkg_Head_RealTime_Flow = 0x0B;
        const int Pkg_Head_Amp_Up = 0x0C;
        const int Pkg_Head_Temperature = 0x0D;

        /// <summary>
        /// Set when a frame's type byte arrives. Pkg_Define_Len is the whole frame length, counting
        /// the head, the type byte and two trailing bytes that are not copied.
        /// </summary>
        private byte Pkg_DataType = 0, Pkg_Define_Len = 0;
        /// <summary>
        /// Decoded report values. Only type 1 and type 2 reports update Pkg_DevID and Pkg_VerID.
        /// </summary>
        private double Pkg_Volume_Positive;
        private double Pkg_Flow;
        private double Pkg_Temp;
        private ulong Pkg_DevID;
        private ushort Pkg_MeterStatus;
        private byte Pkg_VerID;

        /// <summary>
        /// Static, so every form instance shares it. Load_ComPort creates it once inside
        /// components, so the form's Dispose also disposes it.
        /// </summary>
        private static SerialPort Port1;

        /// <summary>
        /// Bytes of the current frame held in PortRecevidPkg: 0 means none, and 1 means only the
        /// head has arrived and the type byte is awaited.
        /// </summary>
        int PortRecevidLen = 0;
        byte[] PortRecevidPkg = new byte[200];

        /// <summary>
        /// Layout: [0] is the report type, [1] is the ready flag, [2] is not written, and [3]
        /// onward hold frame bytes from index 2.
        /// </summary>
        byte[] Meter_ReportBuff = new byte[100];

        /// <summary>
        /// SendCmd fills and writes only the first seven bytes.
        /// </summary>
        byte[] CmdSendData = new byte[180];

        public Mainform()
        {
            // InitSystemParamter touches controls, so it must run after InitializeComponent.
            InitializeComponent();
            InitSystemParamter();
        }

        private void Mainform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer first keeps new parses from being queued while the port closes.
            if (ParserTimer != null)
            {
                ParserTimer.Stop();
                ParserTimer.Enabled = false;
                ParserTimer = null;
            }

            // Lets callbacks already posted with BeginInvoke run before the port is closed.
            Application.DoEvents();
            if (Port1.IsOpen)
            {
                Port1.Close();
            }
            if (LogFile != null)
            {
                LogFile.Close();
                LogFile = null;
            }
        }

        private void InitSystemParamter()
        {
            PortRecevidLen = 0;
            // Setting the index raises SelectedIndexChanged, so SensorMode starts at 0.
            SensorMode_comboBox.SelectedIndex = 0;
            Load_ComPort();
        }

        private void InitParserTimer()
        {
            // Elapsed fires on a thread-pool thread, which is why DataParserTimer_Process marshals
            // itself to the UI thread.
            ParserTimer = new System.Timers.Timer();
            ParserTimer.Elapsed += new ElapsedEventHandler(DataParserTimer_Process);
            ParserTimer.Interval = 10;
            ParserTimer.Enabled = true;
        }

        private void DataParserTimer_Process(Object source, System.Timers.ElapsedEventArgs e)
        {
            // BeginInvoke reruns this method on the UI thread, where all of the decoding and
            // control updates take place.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate ()
                {
                    DataParserTimer_Process(source, e);
                }));
            }
            else
            {
                // The serial handler copies frame byte 2 into index 3, so fields start here.
                int start_position = 3;

                if (Meter_ReportBuff[1] == 1)
                {
                    // The flag is cleared before decoding, so each frame is decoded once, and a
                    // frame that fails a check is not retried.
                    Meter_ReportBuff[1] = 0;

                    // Splitting at the space keeps only the time of day, "HH:mm:ss:ffff".
                    SaveLog = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff").Split(' ')[1] + ",";

                    // Types 1 and 2 begin with five ID bytes and a version byte. Type 3 goes
                    // straight to the volume tag, so it shows and logs the ID and version from the
                    // last report that had them.
                    if ((Meter_ReportBuff[0] == 1) || (Meter_ReportBuff[0] == 2))
                    {
                        string DevIDStr = Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") +
                                                            Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2");
                        DevIDStr = DevIDStr.Substring(8, 2) + DevIDStr.Substring(6, 2) + DevIDStr.Substring(4, 2) + DevIDStr.Substring(2, 2) + DevIDStr.Substring(0, 2);
                        // The reversed hex text is parsed as decimal, so each ID byte must hold
                        // two BCD digits. Bytes 78 56 34 12 00 give "7856341200", reversed
                        // "0012345678", ID 12345678. Any other digit, here or in the numbers
                        // below, drops the report as a wrong tag does, and the last ID stays.
                        ulong DevID;
                        if (!UInt64.TryParse(DevIDStr, out DevID))
                        {
                            UpdateInfor("1");
                            return;
                        }
                        Pkg_DevID = DevID;
                        Pkg_VerID = Meter_ReportBuff[start_position++];
                    }

                    // The volume tag must be 0x0A or 0x1A.
                    Byte temp_value = Meter_ReportBuff[start_position++];
                    if ((temp_value != 0x0A) && (temp_value != 0x1A))
                    {
                        UpdateInfor("1");
                        return;
                    }

                    // Six bytes, lowest first. Bytes 56 34 12 00 00 00 reverse to "000000123456",
                    // which parses as 123456.
                    string Volume_Str = Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") +
                                        Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2");
                    Volume_Str = Volume_Str.Substring(10, 2) + Volume_Str.Substring(8, 2) + Volume_Str.Substring(6, 2) + Volume_Str.Substring(4, 2) + Volume_Str.Substring(2, 2) + Volume_Str.Substring(0, 2);
                    if (!Double.TryParse(Volume_Str, NumberStyles.None, null, out Pkg_Volume_Positive))
                    {
                        UpdateInfor("1");
                        return;
                    }

                    // With tag 0x0A the value is scaled, so 123456 becomes 123.456. Tag 0x1A keeps
                    // the whole number.
                    if (temp_value == 0x0A)
                        Pkg_Volume_Positive = Pkg_Volume_Positive / 1000;

                    if (Meter_ReportBuff[0] == 1)
                    {
                        // Type 1 only: a 0x0E or 0x1E tag followed by six bytes that are skipped.
                        temp_value = Meter_ReportBuff[start_position++];
                        if ((temp_value != 0x0E) && (temp_value != 0x1E))
                        {
                            UpdateInfor("1");
                            return;
                        }

                        start_position += 6;
                    }

                    temp_value = Meter_ReportBuff[start_position++];
                    if (temp_value != Pkg_Head_RealTime_Flow)
                    {
                        UpdateInfor("1");
                        return;
                    }

                    // Four bytes, lowest first. Bytes 50 12 00 00 reverse to "00001250", which is
                    // 1250 / 100 = 12.50.
                    string Flow_Str = Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2");
                    Flow_Str = Flow_Str.Substring(6, 2) + Flow_Str.Substring(4, 2) + Flow_Str.Substring(2, 2) + Flow_Str.Substring(0, 2);
                    if (!Double.TryParse(Flow_Str, NumberStyles.None, null, out Pkg_Flow))
                    {
                        UpdateInfor("1");
                        return;
                    }
                    Pkg_Flow = Pkg_Flow / 100;

                    // The sign byte: 0x80 makes the flow negative, and any other value leaves it
                    // positive.
                    temp_value = Meter_ReportBuff[start_position++];
                    if (temp_value == 0x80)
                        Pkg_Flow *= -1;

                    if ((Meter_ReportBuff[0] == 1) || (Meter_ReportBuff[0] == 2))
                    {
                        // Types 1 and 2 carry a 0x0C tag and two bytes that are skipped.
                        temp_value = Meter_ReportBuff[start_position++];
                        if (temp_value != Pkg_Head_Amp_Up)
                        {
                            UpdateInfor("1");
                            return;
                        }

                        start_position += 2;
                    }

                    temp_value = Meter_ReportBuff[start_position++];
                    if (temp_value != Pkg_Head_Temperature)
                    {
                        UpdateInfor("1");
                        return;
                    }

                    // Three bytes, lowest first. Bytes 50 23 00 reverse to "002350", which is 2350
                    // / 100 = 23.5.
                    string Tmp_Str = Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2") + Meter_ReportBuff[start_position++].ToString("X2");
                    Tmp_Str = Tmp_Str.Substring(4, 2) + Tmp_Str.Substring(2, 2) + Tmp_Str.Substring(0, 2);
                    if (!Double.TryParse(Tmp_Str, NumberStyles.None, null, out Pkg_Temp))
                    {
                        UpdateInfor("1");
                        return;
                    }
                    Pkg_Temp = Pkg_Temp / 100;

                    // Low byte first, so bytes 01 02 give 0x0201. This is the last copied index:
                    // for a 23-byte type 3 frame the status sits at 20 and 21, which is
                    // Pkg_Define_Len - 2.
                    Pkg_MeterStatus = (ushort)(Meter_ReportBuff[start_position++] + (Meter_ReportBuff[start_position++] << 8));

                    // Green marks a good decode. UpdateSysInfor runs directly because this branch
                    // is already on the UI thread.
                    UpdateInfor("2");
                    UpdateSysInfor("");

                    if(SaveAllData_checkBox.Checked)
                    {                      
                        // The status is written with eight hex digits here, while the text box
                        // shows four.
                        SaveLog += Pkg_DevID.ToString() + "," + Pkg_VerID.ToString("D2") + "," + Pkg_Volume_Positive.ToString("F3") + "," + Pkg_Flow.ToString("F3") + "," +
                              Pkg_Temp.ToString("F1") + ",0x" + Pkg_MeterStatus.ToString("X8");

                        if ((LogFile == null) || (!File.Exists(LogFileName)))
                            CreateLogFile();
                        // The file is reopened in append mode and closed for each row, so every
                        // row is on disk before the next report.
                        LogFile = File.AppendText(LogFileName);
                        LogFile.WriteLine(SaveLog);
                        LogFile.Close();
                    }
                }
            }
        }

        private void Load_ComPort()
        {
            string OnecomNumber = "";
            string[] ports = SerialPort.GetPortNames();

            SelCom_comboBox.Items.Clear();
            SelCom_comboBox.Items.Add("UnUsed");

            foreach (string port in ports)
            {
                // Names longer than five characters are cut to their first five. The Add after the
                // semicolon is outside the else, so every port is added.
                if (port.Length>5)
                    OnecomNumber = port.Substring(0, 5);
                else
                    OnecomNumber = port; SelCom_comboBox.Items.Add(OnecomNumber);
            }
            // Index 0 is "UnUsed", so Connect refuses to open anything until the user picks a
            // port.
            SelCom_comboBox.SelectedIndex = 0;

            // The placeholder name and the threshold of 100 are replaced when Connect opens the
            // port.
            if (Port1 == null)
            {
                Port1 = new SerialPort(this.components);

                Port1.BaudRate = 2400;
                Port1.PortName = "X";
                Port1.ReceivedBytesThreshold = 100;
                Port1.DataReceived += new SerialDataReceivedEventHandler(Port_DataReceived1);
            }
        }

        private void ComLink_button_Click(object sender, EventArgs e)
        {
            // The button's text serves as the connection state.
            if (ComLink_button.Text == "Connect")
            {
                // Drops any partial frame left from an earlier session.
                PortRecevidLen = 0;
                try
                {
                    if (SelCom_comboBox.SelectedItem.ToString() != "UnUsed")
                    {
                        // SerialPort does not allow PortName to change while the port is open, so
                        // it is closed first.
                        if (Port1.IsOpen)
                        {
                            Port1.Close();
                        }
                        Port1.PortName = SelCom_comboBox.SelectedItem.ToString();
                        Port1.BaudRate = 2400;
                        Port1.DataBits = 8;
                        Port1.Parity = Parity.Even;
                        Port1.StopBits = StopBits.One;
                        // A threshold of 1 raises DataReceived for every arrival, and the handler
                        // does its own framing.
                        Port1.ReceivedBytesThreshold = 1;
                        Port1.Open();

                        // The read buttons stay disabled until a switch to passive mode.
                        ComLink_button.Text = "Disconnect";
                        ClearVolume_button.Enabled = true;
                        ModeSwitch_button.Enabled = true;
                        SensorMode_comboBox.Enabled = true;
                        Reset_button.Enabled = true;
                        // The timer starts only after Open succeeds. If Open throws, the catch
                        // leaves the button on "Connect" and the controls unchanged.
                        InitParserTimer();
                    }
                    else
                    {
                        MessageBox.Show("Error：Please Select the COM Port");
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Error!!" + SelCom_comboBox.Text + " Cann't Open");
                }
            }
            else
            {
                // Runs callbacks already posted from the serial thread before the port closes.
                Application.DoEvents();
                if (Port1.IsOpen)
                {
                    Port1.Close();
                }

                ClearVolume_button.Enabled = false;
                ReadSensor_button.Enabled = false;
                ReadWithOutID_button.Enabled = false;
                ModeSwitch_button.Enabled = false;
                SensorMode_comboBox.Enabled = false;
                Reset_button.Enabled = false;
                ComLink_button.Text = "Connect";
                if (ParserTimer != null)
                {
                    ParserTimer.Stop();
                    ParserTimer.Enabled = false;
                    ParserTimer = null;
                }

                // Setting the writer to null makes the next saved row start a new file.
                if(LogFile!=null)
                {
                    LogFile.Close();
                    LogFile = null;
                }

                PortRecevidLen = 0;
            }
        }

        private  void Port_DataReceived1(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // This runs on the serial port's thread. UpdateInfor posts the white light,
                // marking that bytes arrived, with BeginInvoke and does not wait for it, so this
                // handler never blocks a Close on the UI thread.
                UpdateInfor("0");

                if (Port1.BytesToRead <= 0)
                    return;
                
                // Reads everything waiting. A chunk may be part of a frame or only one byte.
                byte[] ReceivedData = new byte[Port1.BytesToRead];
                Port1.Read(ReceivedData, 0, ReceivedData.Length);

                /* Back Ack */
                if ((ReceivedData.Length == 1) && (ReceivedData[0] == OPCODE_BACK_ACK))
                {
                    // A lone acknowledgement byte also discards any partial frame.
                    PortRecevidLen = 0;
                    return;
                }

                if ((ReceivedData.Length == 1) && (ReceivedData[0] == Pkg_Head_1))
                {
                    // A head arriving alone is held, and the next chunk must then start with a
                    // type byte.
                    PortRecevidPkg[0] = ReceivedData[0];
                    PortRecevidLen = 1;
                    return;
                }

                // A chunk starting with the head and a type byte starts a new frame and discards
                // any partial one. The type sets the total length: 39, 32 or 23 bytes.
                if ((ReceivedData[0] == Pkg_Head_1) && ((ReceivedData[1] == Pkg_Head_Report_1) || (ReceivedData[1] == Pkg_Head_Report_2) || (ReceivedData[1] == Pkg_Head_Report_3)))
                {
                    if (ReceivedData[1] == Pkg_Head_Report_1)
                    {
                        Pkg_DataType = 1;
                        Pkg_Define_Len = 39;
                    }
                    else if (ReceivedData[1] == Pkg_Head_Report_2)
                    {
                        Pkg_DataType = 2;
                        Pkg_Define_Len = 32;
                    }
                    else
                    {
                        Pkg_DataType = 3;
                        Pkg_Define_Len = 23;
                    }

                    for (int i = 0; i < ReceivedData.Length; i++)
                        PortRecevidPkg[i] = ReceivedData[i];

                    PortRecevidLen = ReceivedData.Length;

                    // Here a frame completes once it holds at least the defined length. Any extra
                    // bytes in the chunk stay in PortRecevidPkg but are not copied on.
                    if (PortRecevidLen < Pkg_Define_Len)
                        return;
                }
                else if ((PortRecevidLen == 1) && (PortRecevidPkg[0] == Pkg_Head_1) && ((ReceivedData[0] == Pkg_Head_Report_2) || (ReceivedData[0] == Pkg_Head_Report_3) || (ReceivedData[0] == Pkg_Head_Report_1)))
                {
                    // The head was held alone and this chunk opens with the type byte, so its
                    // bytes go after the head at index 1.
                    if (ReceivedData[0] == Pkg_Head_Report_1)
                    {
                        Pkg_DataType = 1;
                        Pkg_Define_Len = 39;
                    }
                    else if (ReceivedData[0] == Pkg_Head_Report_2)
                    {
                        Pkg_DataType = 2;
                        Pkg_Define_Len = 32;
                    }
                    else
                    {
                        Pkg_DataType = 3;
                        Pkg_Define_Len = 23;
                    }

                    for (int i = 0; i < ReceivedData.Length; i++)
                        PortRecevidPkg[i + 1] = ReceivedData[i];

                    PortRecevidLen = ReceivedData.Length + 1;

                    if (PortRecevidLen < Pkg_Define_Len)
                        return;
                }
                else if (PortRecevidLen > 1)
                {
                    // Appending needs a head and type already held. Here the frame completes
                    // only when the count equals the defined length exactly.
                    if ((PortRecevidLen + ReceivedData.Length) > PortRecevidPkg.Length)
                    {
                        // A frame that would overrun the 200-byte buffer is dropped whole.
                        PortRecevidLen = 0;
                        return;
                    }

                    for (int i = 0; i < ReceivedData.Length; i++)
                        PortRecevidPkg[PortRecevidLen++] = ReceivedData[i];

                    if (Pkg_Define_Len != PortRecevidLen)
                        return;
                }
                else
                {
                    // Bytes that arrive with no frame in progress and no head are thrown away.
                    PortRecevidLen = 0;
                    return;
                }

                Meter_ReportBuff[0] = Pkg_DataType;
                // Frame bytes 2 through length minus 3 go to index 3 onward, and the last two
                // bytes are left out. For a 23-byte frame, bytes 2 to 20 land at indices 3 to 21.
                for (int i = 2; i < (Pkg_Define_Len - 2); i++)
                {
                    Meter_ReportBuff[i + 1] = PortRecevidPkg[i];
                }
                // The ready flag is set only once the whole frame is copied.
                Meter_ReportBuff[1] = 1;
                PortRecevidLen = 0;                
            }
            catch
            {
                // Any exception while reading or copying drops the partial frame.
                PortRecevidLen = 0;
            }
        }

        private void SendCmd(byte CmdValue, byte[] SendData)
        {
            // The frame is FE FE 11, opcode, payload, checksum, 16. Clear Volume gives 0x5A + 0xFD
            // = 0x157, which truncates to 0x57: FE FE 11 5A FD 57 16.
            CmdSendData[0] = CMD_HEAD_First;
            CmdSendData[1] = CMD_HEAD_SECOND;
            CmdSendData[2] = CMD_START;
            CmdSendData[3] = CmdValue;

            // Only the first payload byte is used.
            CmdSendData[4] = SendData[0];
            CmdSendData[5] = (byte)(CmdValue + SendData[0]);
            CmdSendData[6] = CMD_STOP;

            // When the port is closed, the frame is built but not sent, and no error is shown.
            if(Port1.IsOpen)
            {
                Port1.Write(CmdSendData, 0, 7);
            }
        }

        private void CreateLogFile()
        {
            try
            {
                // The name uses local time to the minute, and FileMode.Create replaces any file
                // with the same name.
                LogFileName = "./UFM01_" + DateTime.Now.ToString("yyyyMMddHHmm") + ".csv";             
                FileStream OneFileStream = new FileStream(LogFileName, FileMode.Create, FileAccess.Write);
                LogFile = new StreamWriter(OneFileStream); // 初始化录制通信文件
                
                string LogHead = "Time";
                LogHead += ",DevID";
                LogHead += ",VerID";
                LogHead += ",Volume L";
                LogHead += ",Flow L/H";
                LogHead += ",Temperature Degree";
                LogHead += ",Status";

                // The header columns follow the order of the fields in each row.
                LogFile.WriteLine(LogHead);
                LogFile.Close();
                OneFileStream.Close();

            }
            catch
            {
                MessageBox.Show("Error:Failed to Create File");
            }
        }

        public delegate void UpdateStatus(string var);

        /// <summary>
        /// "0" shows white for bytes received, "1" red for a rejected report and "2" green for a
        /// decoded one; any other value changes nothing. Calls made off the UI thread are posted
        /// with BeginInvoke.
        /// </summary>
        private void UpdateInfor(string var)
        {
            if (!PortStatus_button.InvokeRequired)
            {
                if (var == "0")
                    PortStatus_button.BackColor = Color.White;
                else if (var == "1")
                    PortStatus_button.BackColor = Color.Red;
                else if (var == "2")
                    PortStatus_button.BackColor = Color.Green;
            }
            else
            {
                UpdateStatus delegate1 = new UpdateStatus(UpdateInfor);
                BeginInvoke(delegate1, new object[] { var });
            }
        }

        public delegate void UpdateSysStatus(string var);

        /// <summary>
        /// The argument is ignored, and every value is read from the Pkg_ fields. Off the UI thread
        /// it uses Invoke, which waits until the update is done.
        /// </summary>
        private void UpdateSysInfor(string var)
        {
            if (!DevID_textBox.InvokeRequired)
            {
                DevID_textBox.Text = Pkg_DevID.ToString();
                Ver_textBox.Text = Pkg_VerID.ToString("D2");
                Volume_textBox.Text = Pkg_Volume_Positive.ToString("F3") + " L";
                Flow_textBox.Text = Pkg_Flow.ToString("F3") + " L/H";
                Tmp_textBox.Text = Pkg_Temp.ToString("F1") + " ℃";

                Status_textBox.Text = "0x" + Pkg_MeterStatus.ToString("X4");
                // Any nonzero status bit turns the status light red.
                if(Pkg_MeterStatus>0)
                {
                    Status_button.BackColor = Color.Red;
                }
                else
                {
                    Status_button.BackColor = Color.Green;
                }
            }
            else
            {
                UpdateSysStatus delegate1 = new UpdateSysStatus(UpdateSysInfor);
                Invoke(delegate1, new object[] { var });
            }
        }

        private void ClearVolume_button_Click(object sender, EventArgs e)
        {
            byte[] SendData = new byte[1];

            // Clear Volume sends payload 0xFD, the same byte that Reset sends.
            SendData[0] = 0xFD;
            if (!CheckMeterStatus())
                return;

            SendCmd(OPCODE_CLEAR_VOLUME, SendData);
        }

        private void ModeSwitch_button_Click(object sender, EventArgs e)
        {
            byte[] SendData = new byte[1];

            // The mode taken from the combo box is sent as the payload.
            SendData[0] = SensorMode;

            if (!CheckMeterStatus())
                return;

            SendCmd(OPCODE_MODE_SWITCH, SendData);

            // Only passive mode (1) enables the two read buttons.
            if (SensorMode == 0)
            {
                ReadSensor_button.Enabled = false;
                ReadWithOutID_button.Enabled = false;
            }
            else
            {
                ReadSensor_button.Enabled = true;
                ReadWithOutID_button.Enabled = true;
            }

            // The port light goes back to red until the next received byte or decoded report.
            PortStatus_button.BackColor = Color.Red;
        }

        private void ReadSensor_button_Click(object sender, EventArgs e)
        {
            byte[] SendData = new byte[1];

            // Both read buttons send opcode 0x5B and differ only in this payload byte.
            SendData[0] = 0xCB;

            if (!CheckMeterStatus())
                return;

            SendCmd(OPCODE_READ_SENSOR, SendData);
        }

        private void ReadWithOutID_button_Click(object sender, EventArgs e)
        {
            byte[] SendData = new byte[1];

            SendData[0] = 0x0F;

            if (!CheckMeterStatus())
                return;

            SendCmd(OPCODE_READ_SENSOR, SendData);
        }

        private void Reset_button_Click(object sender, EventArgs e)
        {
            byte[] SendData = new byte[1];

            SendData[0] = 0xFD;

            if (!CheckMeterStatus())
                return;

            SendCmd(OPCODE_RESET, SendData);
        }

        private void SensorMode_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Active and 1 is Passive, following the combo box items.
            SensorMode = (byte)SensorMode_comboBox.SelectedIndex;
        }

        private bool CheckMeterStatus()
        {
            // This checks only that the port is open and sends nothing to the meter.
            return Port1.IsOpen;
        }
    }
}
