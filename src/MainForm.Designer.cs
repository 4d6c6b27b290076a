using System;
using System.Windows.Forms;

namespace BelreNia {

    public partial class MainForm : System.Windows.Forms.Form {

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainTabs = new System.Windows.Forms.TabControl();
            this.BluetoothTab = new System.Windows.Forms.TabPage();
            this.BluetoothPanel = new System.Windows.Forms.Panel();
            this.AssociationModelComboBox = new System.Windows.Forms.ComboBox();
            this.AssociationModelLabel = new System.Windows.Forms.Label();
            this.SecurityModeComboBox = new System.Windows.Forms.ComboBox();
            this.SecurityModeLabel = new System.Windows.Forms.Label();
            this.PinCodeBox = new System.Windows.Forms.TextBox();
            this.ProfileModeComboBox = new System.Windows.Forms.ComboBox();
            this.PinCodeLabel = new System.Windows.Forms.Label();
            this.DeviceNameBox = new System.Windows.Forms.TextBox();
            this.PinCodeHintLabel = new System.Windows.Forms.Label();
            this.IosAutoConnectComboBox = new System.Windows.Forms.ComboBox();
            this.DefaultPinButton = new System.Windows.Forms.Button();
            this.DeviceNameHintLabel = new System.Windows.Forms.Label();
            this.InquiryResponseComboBox = new System.Windows.Forms.ComboBox();
            this.IosAutoConnectLabel = new System.Windows.Forms.Label();
            this.InquiryResponseLabel = new System.Windows.Forms.Label();
            this.ProfileModeLabel = new System.Windows.Forms.Label();
            this.DeviceNameLabel = new System.Windows.Forms.Label();
            this.LanTab = new System.Windows.Forms.TabPage();
            this.LanPanel = new System.Windows.Forms.Panel();
            this.WebPageGroupBox = new System.Windows.Forms.GroupBox();
            this.WebPageButton = new System.Windows.Forms.Button();
            this.ReceiveTimeoutUnitLabel = new System.Windows.Forms.Label();
            this.DhcpTimeoutUnitLabel = new System.Windows.Forms.Label();
            this.DhcpTimeoutBox = new System.Windows.Forms.TextBox();
            this.DhcpTimeoutLabel = new System.Windows.Forms.Label();
            this.ReceiveTimeoutBox = new System.Windows.Forms.TextBox();
            this.SaveDhcpLabel = new System.Windows.Forms.Label();
            this.ReceiveTimeoutLabel = new System.Windows.Forms.Label();
            this.SaveDhcpComboBox = new System.Windows.Forms.ComboBox();
            this.UsbTab = new System.Windows.Forms.TabPage();
            this.UsbPanel = new System.Windows.Forms.Panel();
            this.UsbGroupBox = new System.Windows.Forms.GroupBox();
            this.CurrentSerialNumberLabel = new System.Windows.Forms.Label();
            this.PrinterSerialNumberLabel = new System.Windows.Forms.Label();
            this.InputRadio = new System.Windows.Forms.RadioButton();
            this.PrinterSerialRadio = new System.Windows.Forms.RadioButton();
            this.CurrentRadio = new System.Windows.Forms.RadioButton();
            this.ClearRadio = new System.Windows.Forms.RadioButton();
            this.SerialNumberPanel = new System.Windows.Forms.Panel();
            this.SerialNumberHintLabel = new System.Windows.Forms.Label();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.SerialNumberBox = new System.Windows.Forms.TextBox();
            this.SerialTab = new System.Windows.Forms.TabPage();
            this.SerialPanel = new System.Windows.Forms.Panel();
            this.ParityDipSwitchLabel = new System.Windows.Forms.Label();
            this.BaudRateDipSwitchLabel = new System.Windows.Forms.Label();
            this.BusyThresholdComboBox = new System.Windows.Forms.ComboBox();
            this.BusyThresholdLabel = new System.Windows.Forms.Label();
            this.BusyConditionsComboBox = new System.Windows.Forms.ComboBox();
            this.ParityComboBox = new System.Windows.Forms.ComboBox();
            this.BaudRateLabel = new System.Windows.Forms.Label();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.BusyConditionsLabel = new System.Windows.Forms.Label();
            this.BreakComboBox = new System.Windows.Forms.ComboBox();
            this.FlowControlLabel = new System.Windows.Forms.Label();
            this.HostBusyComboBox = new System.Windows.Forms.ComboBox();
            this.PrinterBusyLabel = new System.Windows.Forms.Label();
            this.PrinterBusyComboBox = new System.Windows.Forms.ComboBox();
            this.HostBusyLabel = new System.Windows.Forms.Label();
            this.FlowControlComboBox = new System.Windows.Forms.ComboBox();
            this.BreakLabel = new System.Windows.Forms.Label();
            this.ParityLabel = new System.Windows.Forms.Label();
            this.DefaultsButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.OpenButton = new System.Windows.Forms.Button();
            this.ReadButton = new System.Windows.Forms.Button();
            this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PortComboBox = new System.Windows.Forms.ComboBox();
            this.PrinterPortLabel = new System.Windows.Forms.Label();
            this.WriteButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.MainTabs.SuspendLayout();
            this.BluetoothTab.SuspendLayout();
            this.BluetoothPanel.SuspendLayout();
            this.LanTab.SuspendLayout();
            this.LanPanel.SuspendLayout();
            this.WebPageGroupBox.SuspendLayout();
            this.UsbTab.SuspendLayout();
            this.UsbPanel.SuspendLayout();
            this.UsbGroupBox.SuspendLayout();
            this.SerialNumberPanel.SuspendLayout();
            this.SerialTab.SuspendLayout();
            this.SerialPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTabs
            // 
            this.MainTabs.Controls.Add(this.BluetoothTab);
            this.MainTabs.Controls.Add(this.LanTab);
            this.MainTabs.Controls.Add(this.UsbTab);
            this.MainTabs.Controls.Add(this.SerialTab);
            resources.ApplyResources(this.MainTabs, "tabControlMain");
            this.MainTabs.Name = "tabControlMain";
            this.MainTabs.SelectedIndex = 0;
            this.MainTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // BluetoothTab
            // 
            this.BluetoothTab.Controls.Add(this.BluetoothPanel);
            resources.ApplyResources(this.BluetoothTab, "tabSerial");
            this.BluetoothTab.Name = "tabSerial";
            this.BluetoothTab.UseVisualStyleBackColor = true;
            // 
            // BluetoothPanel
            // 
            this.BluetoothPanel.Controls.Add(this.AssociationModelComboBox);
            this.BluetoothPanel.Controls.Add(this.AssociationModelLabel);
            this.BluetoothPanel.Controls.Add(this.SecurityModeComboBox);
            this.BluetoothPanel.Controls.Add(this.SecurityModeLabel);
            this.BluetoothPanel.Controls.Add(this.PinCodeBox);
            this.BluetoothPanel.Controls.Add(this.ProfileModeComboBox);
            this.BluetoothPanel.Controls.Add(this.PinCodeLabel);
            this.BluetoothPanel.Controls.Add(this.DeviceNameBox);
            this.BluetoothPanel.Controls.Add(this.PinCodeHintLabel);
            this.BluetoothPanel.Controls.Add(this.IosAutoConnectComboBox);
            this.BluetoothPanel.Controls.Add(this.DefaultPinButton);
            this.BluetoothPanel.Controls.Add(this.DeviceNameHintLabel);
            this.BluetoothPanel.Controls.Add(this.InquiryResponseComboBox);
            this.BluetoothPanel.Controls.Add(this.IosAutoConnectLabel);
            this.BluetoothPanel.Controls.Add(this.InquiryResponseLabel);
            this.BluetoothPanel.Controls.Add(this.ProfileModeLabel);
            this.BluetoothPanel.Controls.Add(this.DeviceNameLabel);
            resources.ApplyResources(this.BluetoothPanel, "panelSerial");
            this.BluetoothPanel.Name = "panelSerial";
            // 
            // AssociationModelComboBox
            // 
            this.AssociationModelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AssociationModelComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.AssociationModelComboBox, "localeIdCombo");
            this.AssociationModelComboBox.Name = "localeIdCombo";
            this.AssociationModelComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // AssociationModelLabel
            // 
            resources.ApplyResources(this.AssociationModelLabel, "labelLocaleId");
            this.AssociationModelLabel.Name = "labelLocaleId";
            // 
            // SecurityModeComboBox
            // 
            this.SecurityModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecurityModeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.SecurityModeComboBox, "deviceIdCombo");
            this.SecurityModeComboBox.Name = "deviceIdCombo";
            this.SecurityModeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // SecurityModeLabel
            // 
            resources.ApplyResources(this.SecurityModeLabel, "labelDevId");
            this.SecurityModeLabel.Name = "labelDevId";
            // 
            // PinCodeBox
            // 
            resources.ApplyResources(this.PinCodeBox, "serialIpTxt");
            this.PinCodeBox.Name = "serialIpTxt";
            this.PinCodeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNameOrPinKeyPress);
            // 
            // ProfileModeComboBox
            // 
            this.ProfileModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProfileModeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ProfileModeComboBox, "serialWayCombo");
            this.ProfileModeComboBox.Name = "serialWayCombo";
            this.ProfileModeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // PinCodeLabel
            // 
            resources.ApplyResources(this.PinCodeLabel, "label5");
            this.PinCodeLabel.Name = "label5";
            // 
            // DeviceNameBox
            // 
            resources.ApplyResources(this.DeviceNameBox, "serialPortTxt");
            this.DeviceNameBox.Name = "serialPortTxt";
            this.DeviceNameBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNameOrPinKeyPress);
            // 
            // PinCodeHintLabel
            // 
            resources.ApplyResources(this.PinCodeHintLabel, "label3");
            this.PinCodeHintLabel.Name = "label3";
            // 
            // IosAutoConnectComboBox
            // 
            this.IosAutoConnectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IosAutoConnectComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.IosAutoConnectComboBox, "connTypeCombo");
            this.IosAutoConnectComboBox.Name = "connTypeCombo";
            this.IosAutoConnectComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // DefaultPinButton
            // 
            resources.ApplyResources(this.DefaultPinButton, "serialStart");
            this.DefaultPinButton.Name = "serialStart";
            this.DefaultPinButton.UseVisualStyleBackColor = true;
            this.DefaultPinButton.Click += new System.EventHandler(this.OnDefaultPinClick);
            // 
            // DeviceNameHintLabel
            // 
            resources.ApplyResources(this.DeviceNameHintLabel, "label2");
            this.DeviceNameHintLabel.Name = "label2";
            // 
            // InquiryResponseComboBox
            // 
            this.InquiryResponseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InquiryResponseComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.InquiryResponseComboBox, "serialBaudCombo");
            this.InquiryResponseComboBox.Name = "serialBaudCombo";
            this.InquiryResponseComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // IosAutoConnectLabel
            // 
            resources.ApplyResources(this.IosAutoConnectLabel, "label1");
            this.IosAutoConnectLabel.Name = "label1";
            // 
            // InquiryResponseLabel
            // 
            resources.ApplyResources(this.InquiryResponseLabel, "label8");
            this.InquiryResponseLabel.Name = "label8";
            // 
            // ProfileModeLabel
            // 
            resources.ApplyResources(this.ProfileModeLabel, "label11");
            this.ProfileModeLabel.Name = "label11";
            // 
            // DeviceNameLabel
            // 
            resources.ApplyResources(this.DeviceNameLabel, "label13");
            this.DeviceNameLabel.Name = "label13";
            // 
            // LanTab
            // 
            this.LanTab.Controls.Add(this.LanPanel);
            resources.ApplyResources(this.LanTab, "tabParallel");
            this.LanTab.Name = "tabParallel";
            this.LanTab.UseVisualStyleBackColor = true;
            // 
            // LanPanel
            // 
            this.LanPanel.Controls.Add(this.WebPageGroupBox);
            this.LanPanel.Controls.Add(this.ReceiveTimeoutUnitLabel);
            this.LanPanel.Controls.Add(this.DhcpTimeoutUnitLabel);
            this.LanPanel.Controls.Add(this.DhcpTimeoutBox);
            this.LanPanel.Controls.Add(this.DhcpTimeoutLabel);
            this.LanPanel.Controls.Add(this.ReceiveTimeoutBox);
            this.LanPanel.Controls.Add(this.SaveDhcpLabel);
            this.LanPanel.Controls.Add(this.ReceiveTimeoutLabel);
            this.LanPanel.Controls.Add(this.SaveDhcpComboBox);
            resources.ApplyResources(this.LanPanel, "panelParallel");
            this.LanPanel.Name = "panelParallel";
            // 
            // WebPageGroupBox
            // 
            this.WebPageGroupBox.Controls.Add(this.WebPageButton);
            resources.ApplyResources(this.WebPageGroupBox, "ParallelGroup");
            this.WebPageGroupBox.Name = "ParallelGroup";
            this.WebPageGroupBox.TabStop = false;
            // 
            // WebPageButton
            // 
            resources.ApplyResources(this.WebPageButton, "btnParallel");
            this.WebPageButton.Name = "btnParallel";
            this.WebPageButton.UseVisualStyleBackColor = true;
            this.WebPageButton.Click += new System.EventHandler(this.OnWebPageClick);
            // 
            // ReceiveTimeoutUnitLabel
            // 
            resources.ApplyResources(this.ReceiveTimeoutUnitLabel, "label22");
            this.ReceiveTimeoutUnitLabel.Name = "label22";
            // 
            // DhcpTimeoutUnitLabel
            // 
            resources.ApplyResources(this.DhcpTimeoutUnitLabel, "label21");
            this.DhcpTimeoutUnitLabel.Name = "label21";
            // 
            // DhcpTimeoutBox
            // 
            resources.ApplyResources(this.DhcpTimeoutBox, "txtParallelPass");
            this.DhcpTimeoutBox.Name = "txtParallelPass";
            this.DhcpTimeoutBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDigitsOnlyKeyPress);
            // 
            // DhcpTimeoutLabel
            // 
            resources.ApplyResources(this.DhcpTimeoutLabel, "label19");
            this.DhcpTimeoutLabel.Name = "label19";
            // 
            // ReceiveTimeoutBox
            // 
            resources.ApplyResources(this.ReceiveTimeoutBox, "txtParallelIpPort");
            this.ReceiveTimeoutBox.Name = "txtParallelIpPort";
            this.ReceiveTimeoutBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDigitsOnlyKeyPress);
            // 
            // SaveDhcpLabel
            // 
            resources.ApplyResources(this.SaveDhcpLabel, "label18");
            this.SaveDhcpLabel.Name = "label18";
            // 
            // ReceiveTimeoutLabel
            // 
            resources.ApplyResources(this.ReceiveTimeoutLabel, "label12");
            this.ReceiveTimeoutLabel.Name = "label12";
            // 
            // SaveDhcpComboBox
            // 
            this.SaveDhcpComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SaveDhcpComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.SaveDhcpComboBox, "comboParallelPort");
            this.SaveDhcpComboBox.Name = "comboParallelPort";
            this.SaveDhcpComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // UsbTab
            // 
            this.UsbTab.Controls.Add(this.UsbPanel);
            resources.ApplyResources(this.UsbTab, "tabConfig");
            this.UsbTab.Name = "tabConfig";
            this.UsbTab.UseVisualStyleBackColor = true;
            // 
            // UsbPanel
            // 
            this.UsbPanel.Controls.Add(this.UsbGroupBox);
            resources.ApplyResources(this.UsbPanel, "panelConfig");
            this.UsbPanel.Name = "panelConfig";
            // 
            // UsbGroupBox
            // 
            this.UsbGroupBox.Controls.Add(this.CurrentSerialNumberLabel);
            this.UsbGroupBox.Controls.Add(this.PrinterSerialNumberLabel);
            this.UsbGroupBox.Controls.Add(this.InputRadio);
            this.UsbGroupBox.Controls.Add(this.PrinterSerialRadio);
            this.UsbGroupBox.Controls.Add(this.CurrentRadio);
            this.UsbGroupBox.Controls.Add(this.ClearRadio);
            this.UsbGroupBox.Controls.Add(this.SerialNumberPanel);
            resources.ApplyResources(this.UsbGroupBox, "groupBox1");
            this.UsbGroupBox.Name = "groupBox1";
            this.UsbGroupBox.TabStop = false;
            // 
            // CurrentSerialNumberLabel
            // 
            resources.ApplyResources(this.CurrentSerialNumberLabel, "lblVersion");
            this.CurrentSerialNumberLabel.Name = "lblVersion";
            // 
            // PrinterSerialNumberLabel
            // 
            resources.ApplyResources(this.PrinterSerialNumberLabel, "label15");
            this.PrinterSerialNumberLabel.Name = "label15";
            // 
            // InputRadio
            // 
            resources.ApplyResources(this.InputRadio, "RB_STN");
            this.InputRadio.Name = "RB_STN";
            this.InputRadio.TabStop = true;
            this.InputRadio.Tag = "STN";
            this.InputRadio.UseVisualStyleBackColor = true;
            this.InputRadio.CheckedChanged += new System.EventHandler(this.OnUsbRadioCheckedChanged);
            // 
            // PrinterSerialRadio
            // 
            resources.ApplyResources(this.PrinterSerialRadio, "RB_FTP");
            this.PrinterSerialRadio.Name = "RB_FTP";
            this.PrinterSerialRadio.TabStop = true;
            this.PrinterSerialRadio.Tag = "FTP";
            this.PrinterSerialRadio.UseVisualStyleBackColor = true;
            this.PrinterSerialRadio.CheckedChanged += new System.EventHandler(this.OnUsbRadioCheckedChanged);
            // 
            // CurrentRadio
            // 
            resources.ApplyResources(this.CurrentRadio, "RB_USB");
            this.CurrentRadio.Name = "RB_USB";
            this.CurrentRadio.TabStop = true;
            this.CurrentRadio.Tag = "USB";
            this.CurrentRadio.UseVisualStyleBackColor = true;
            this.CurrentRadio.CheckedChanged += new System.EventHandler(this.OnUsbRadioCheckedChanged);
            // 
            // ClearRadio
            // 
            resources.ApplyResources(this.ClearRadio, "RB_SER");
            this.ClearRadio.Name = "RB_SER";
            this.ClearRadio.TabStop = true;
            this.ClearRadio.Tag = "SER";
            this.ClearRadio.UseVisualStyleBackColor = true;
            this.ClearRadio.CheckedChanged += new System.EventHandler(this.OnUsbRadioCheckedChanged);
            // 
            // SerialNumberPanel
            // 
            this.SerialNumberPanel.Controls.Add(this.SerialNumberHintLabel);
            this.SerialNumberPanel.Controls.Add(this.SerialNumberLabel);
            this.SerialNumberPanel.Controls.Add(this.SerialNumberBox);
            resources.ApplyResources(this.SerialNumberPanel, "panel1");
            this.SerialNumberPanel.Name = "panel1";
            // 
            // SerialNumberHintLabel
            // 
            resources.ApplyResources(this.SerialNumberHintLabel, "label14");
            this.SerialNumberHintLabel.Name = "label14";
            // 
            // SerialNumberLabel
            // 
            resources.ApplyResources(this.SerialNumberLabel, "label6");
            this.SerialNumberLabel.Name = "label6";
            // 
            // SerialNumberBox
            // 
            resources.ApplyResources(this.SerialNumberBox, "text_folder");
            this.SerialNumberBox.Name = "text_folder";
            this.SerialNumberBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnSerialNumberKeyPress);
            // 
            // SerialTab
            // 
            this.SerialTab.Controls.Add(this.SerialPanel);
            resources.ApplyResources(this.SerialTab, "tabGeneral");
            this.SerialTab.Name = "tabGeneral";
            this.SerialTab.UseVisualStyleBackColor = true;
            // 
            // SerialPanel
            // 
            this.SerialPanel.Controls.Add(this.ParityDipSwitchLabel);
            this.SerialPanel.Controls.Add(this.BaudRateDipSwitchLabel);
            this.SerialPanel.Controls.Add(this.BusyThresholdComboBox);
            this.SerialPanel.Controls.Add(this.BusyThresholdLabel);
            this.SerialPanel.Controls.Add(this.BusyConditionsComboBox);
            this.SerialPanel.Controls.Add(this.ParityComboBox);
            this.SerialPanel.Controls.Add(this.BaudRateLabel);
            this.SerialPanel.Controls.Add(this.BaudRateComboBox);
            this.SerialPanel.Controls.Add(this.BusyConditionsLabel);
            this.SerialPanel.Controls.Add(this.BreakComboBox);
            this.SerialPanel.Controls.Add(this.FlowControlLabel);
            this.SerialPanel.Controls.Add(this.HostBusyComboBox);
            this.SerialPanel.Controls.Add(this.PrinterBusyLabel);
            this.SerialPanel.Controls.Add(this.PrinterBusyComboBox);
            this.SerialPanel.Controls.Add(this.HostBusyLabel);
            this.SerialPanel.Controls.Add(this.FlowControlComboBox);
            this.SerialPanel.Controls.Add(this.BreakLabel);
            this.SerialPanel.Controls.Add(this.ParityLabel);
            resources.ApplyResources(this.SerialPanel, "panel4");
            this.SerialPanel.Name = "panel4";
            // 
            // ParityDipSwitchLabel
            // 
            resources.ApplyResources(this.ParityDipSwitchLabel, "label58");
            this.ParityDipSwitchLabel.Name = "label58";
            // 
            // BaudRateDipSwitchLabel
            // 
            resources.ApplyResources(this.BaudRateDipSwitchLabel, "label39");
            this.BaudRateDipSwitchLabel.Name = "label39";
            // 
            // BusyThresholdComboBox
            // 
            this.BusyThresholdComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BusyThresholdComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.BusyThresholdComboBox, "comboLang");
            this.BusyThresholdComboBox.Name = "comboLang";
            this.BusyThresholdComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // BusyThresholdLabel
            // 
            resources.ApplyResources(this.BusyThresholdLabel, "label38");
            this.BusyThresholdLabel.Name = "label38";
            // 
            // BusyConditionsComboBox
            // 
            this.BusyConditionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BusyConditionsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.BusyConditionsComboBox, "comboCRT");
            this.BusyConditionsComboBox.Name = "comboCRT";
            this.BusyConditionsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // ParityComboBox
            // 
            this.ParityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParityComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.ParityComboBox, "comboBackup");
            this.ParityComboBox.Name = "comboBackup";
            this.ParityComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // BaudRateLabel
            // 
            resources.ApplyResources(this.BaudRateLabel, "label36");
            this.BaudRateLabel.Name = "label36";
            // 
            // BaudRateComboBox
            // 
            this.BaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudRateComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.BaudRateComboBox, "comboCash");
            this.BaudRateComboBox.Name = "comboCash";
            this.BaudRateComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // BusyConditionsLabel
            // 
            resources.ApplyResources(this.BusyConditionsLabel, "label37");
            this.BusyConditionsLabel.Name = "label37";
            // 
            // BreakComboBox
            // 
            this.BreakComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BreakComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.BreakComboBox, "comboPrinter");
            this.BreakComboBox.Name = "comboPrinter";
            this.BreakComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // FlowControlLabel
            // 
            resources.ApplyResources(this.FlowControlLabel, "FlowControlLabel");
            this.FlowControlLabel.Name = "FlowControlLabel";
            // 
            // HostBusyComboBox
            // 
            this.HostBusyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HostBusyComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.HostBusyComboBox, "comboMonetizer");
            this.HostBusyComboBox.Name = "comboMonetizer";
            this.HostBusyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // PrinterBusyLabel
            // 
            resources.ApplyResources(this.PrinterBusyLabel, "PrinterBusyLabel");
            this.PrinterBusyLabel.Name = "PrinterBusyLabel";
            // 
            // PrinterBusyComboBox
            // 
            this.PrinterBusyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrinterBusyComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.PrinterBusyComboBox, "PrinterBusyComboBox");
            this.PrinterBusyComboBox.Name = "PrinterBusyComboBox";
            this.PrinterBusyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // HostBusyLabel
            // 
            resources.ApplyResources(this.HostBusyLabel, "label33");
            this.HostBusyLabel.Name = "label33";
            // 
            // FlowControlComboBox
            // 
            this.FlowControlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FlowControlComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.FlowControlComboBox, "FlowControlComboBox");
            this.FlowControlComboBox.Name = "FlowControlComboBox";
            this.FlowControlComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // BreakLabel
            // 
            resources.ApplyResources(this.BreakLabel, "label34");
            this.BreakLabel.Name = "label34";
            // 
            // ParityLabel
            // 
            resources.ApplyResources(this.ParityLabel, "label35");
            this.ParityLabel.Name = "label35";
            // 
            // DefaultsButton
            // 
            resources.ApplyResources(this.DefaultsButton, "btnReset");
            this.DefaultsButton.Name = "btnReset";
            this.DefaultsButton.UseVisualStyleBackColor = true;
            this.DefaultsButton.Click += new System.EventHandler(this.OnDefaultsClick);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "btnConfig");
            this.SaveButton.Name = "btnConfig";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // OpenButton
            // 
            resources.ApplyResources(this.OpenButton, "btnOpen");
            this.OpenButton.Name = "btnOpen";
            this.OpenButton.UseVisualStyleBackColor = true;
            this.OpenButton.Click += new System.EventHandler(this.OnOpenClick);
            // 
            // ReadButton
            // 
            resources.ApplyResources(this.ReadButton, "ConnectButton");
            this.ReadButton.Name = "ConnectButton";
            this.ReadButton.UseVisualStyleBackColor = true;
            this.ReadButton.Click += new System.EventHandler(this.OnReadClick);
            // 
            // HelpMenuItem
            // 
            this.HelpMenuItem.Name = "startupToolStripMenuItem";
            resources.ApplyResources(this.HelpMenuItem, "startupToolStripMenuItem");
            // 
            // ExitMenuItem
            // 
            this.ExitMenuItem.Name = "installAsWindowsServiceToolStripMenuItem";
            resources.ApplyResources(this.ExitMenuItem, "installAsWindowsServiceToolStripMenuItem");
            // 
            // ToolsMenuItem
            // 
            this.ToolsMenuItem.Name = "removeAsWindowsServiceToolStripMenuItem";
            resources.ApplyResources(this.ToolsMenuItem, "removeAsWindowsServiceToolStripMenuItem");
            // 
            // ViewMenuItem
            // 
            this.ViewMenuItem.Name = "startServiceToolStripMenuItem";
            resources.ApplyResources(this.ViewMenuItem, "startServiceToolStripMenuItem");
            // 
            // FileMenuItem
            // 
            this.FileMenuItem.Name = "stopServiceToolStripMenuItem";
            resources.ApplyResources(this.FileMenuItem, "stopServiceToolStripMenuItem");
            // 
            // PortComboBox
            // 
            this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortComboBox.DropDownWidth = 400;
            this.PortComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.PortComboBox, "ProcessListCombo");
            this.PortComboBox.Name = "ProcessListCombo";
            this.PortComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPortChanged);
            // 
            // PrinterPortLabel
            // 
            resources.ApplyResources(this.PrinterPortLabel, "label23");
            this.PrinterPortLabel.Name = "label23";
            // 
            // WriteButton
            // 
            resources.ApplyResources(this.WriteButton, "killProcessBtn");
            this.WriteButton.Name = "killProcessBtn";
            this.WriteButton.UseVisualStyleBackColor = true;
            this.WriteButton.Click += new System.EventHandler(this.OnWriteClick);
            // 
            // ExitButton
            // 
            resources.ApplyResources(this.ExitButton, "setupComBtn");
            this.ExitButton.Name = "setupComBtn";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.OnExitClick);
            // 
            // RefreshButton
            // 
            resources.ApplyResources(this.RefreshButton, "startProcessBtn");
            this.RefreshButton.Name = "startProcessBtn";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.WriteButton);
            this.Controls.Add(this.DefaultsButton);
            this.Controls.Add(this.MainTabs);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.PrinterPortLabel);
            this.Controls.Add(this.ReadButton);
            this.Controls.Add(this.PortComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MainTabs.ResumeLayout(false);
            this.BluetoothTab.ResumeLayout(false);
            this.BluetoothPanel.ResumeLayout(false);
            this.BluetoothPanel.PerformLayout();
            this.LanTab.ResumeLayout(false);
            this.LanPanel.ResumeLayout(false);
            this.LanPanel.PerformLayout();
            this.WebPageGroupBox.ResumeLayout(false);
            this.UsbTab.ResumeLayout(false);
            this.UsbPanel.ResumeLayout(false);
            this.UsbGroupBox.ResumeLayout(false);
            this.UsbGroupBox.PerformLayout();
            this.SerialNumberPanel.ResumeLayout(false);
            this.SerialNumberPanel.PerformLayout();
            this.SerialTab.ResumeLayout(false);
            this.SerialPanel.ResumeLayout(false);
            this.SerialPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
