/*
 * Declares managed mirrors of the Win32 DCB and COMMCONFIG structures for serial port
 * configuration, nested inside MainForm. Dcb packs the Win32 one-bit flags and two-bit DTR/RTS
 * modes into a single 32-bit BitVector32. Each flag or mode is exposed through a property that
 * reads or writes its mask or section. Static mask fields take no space in an instance, so
 * sequential layout of the instance fields alone matches the native byte order. COMMCONFIG embeds
 * a Dcb inline after its header.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Windows.Forms;
namespace BelreNia
{
    // 設定フォームクラス
    public partial class MainForm : Form
    {
        #region COM
        /// <summary>
        /// Values 0 to 2 are written unchanged into the two-bit DTR section of the flags.
        /// </summary>
        public enum DtrControl
        {
            Disable,
            Enable,
            Handshake,
        }
        public enum RtsControl
        {
            Disable,
            Enable,
            Handshake,
            Toggle,
        }
        /// <summary>
        /// DCB構造体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Dcb
        {
            /// <summary>
            /// By the Win32 convention this carries the structure's byte size; the instance fields
            /// here add up to 28 bytes.
            /// </summary>
            internal uint DcbLength;
            internal uint BaudRate;
            private BitVector32 Flags;
            /// <summary>
            /// Each CreateMask call doubles the previous mask, so the first four flags occupy bits
            /// 0 to 3 (values 1, 2, 4, 8).
            /// </summary>
            static private readonly int BinaryMask = BitVector32.CreateMask();
            static private readonly int CheckParityMask = BitVector32.CreateMask(BinaryMask);
            static private readonly int OutxCtsFlowMask = BitVector32.CreateMask(CheckParityMask);
            static private readonly int OutxDsrFlowMask = BitVector32.CreateMask(OutxCtsFlowMask);

            /// <summary>
            /// The inner section with maximum 15 covers bits 0 to 3 as a placeholder, so this
            /// maximum-2 section lands at bits 4 and 5.
            /// </summary>
            static private readonly BitVector32.Section DtrControlSection = BitVector32.CreateSection(2, BitVector32.CreateSection(15));

            /// <summary>
            /// Shifting 8 left by 2 gives 32, and CreateMask(32) yields 64, so DSR sensitivity
            /// skips the two DTR bits and sits at bit 6; the next five flags follow at bits 7 to
            /// 11.
            /// </summary>
            static private readonly int DsrSensitivityMask = BitVector32.CreateMask(OutxDsrFlowMask << 2);
            static private readonly int TxContinueOnXoffMask = BitVector32.CreateMask(DsrSensitivityMask);
            static private readonly int OutXMask = BitVector32.CreateMask(TxContinueOnXoffMask);
            static private readonly int InXMask = BitVector32.CreateMask(OutXMask);
            static private readonly int ReplaceErrorCharMask = BitVector32.CreateMask(InXMask);
            static private readonly int NullMask = BitVector32.CreateMask(ReplaceErrorCharMask);

            /// <summary>
            /// A maximum-63 placeholder over bits 6 to 11 follows the DTR section, so this
            /// maximum-3 section sits at bits 12 and 13.
            /// </summary>
            static private readonly BitVector32.Section RtsControlSection = BitVector32.CreateSection(3, BitVector32.CreateSection(63, DtrControlSection));

            /// <summary>
            /// NullMask is 2048 (bit 11); shifting by 2 gives 8192 and CreateMask doubles it to
            /// 16384, skipping the RTS bits to land on bit 14.
            /// </summary>
            static private readonly int AbortOnErrorMask = BitVector32.CreateMask(NullMask << 2);

            /// <summary>
            /// 2進法
            /// </summary>
            public bool Binary
            {
                // Because Dcb is a struct, these setters change only the instance they are called
                // on; set them on the field or variable that is later passed on, not on a returned
                // copy.
                get { return Flags[BinaryMask]; }
                set { Flags[BinaryMask] = value; }
            }

            /// <summary>
            /// パリティチェック
            /// </summary>
            public bool CheckParity
            {
                get { return Flags[CheckParityMask]; }
                set { Flags[CheckParityMask] = value; }
            }

            /// <summary>
            /// CTS信号が1:オンにならない場合送信しない
            /// </summary>
            public bool OutxCtsFlow
            {
                get { return Flags[OutxCtsFlowMask]; }
                set { Flags[OutxCtsFlowMask] = value; }
            }

            /// <summary>
            /// DSR信号が1:オンにならない場合送信しない
            /// </summary>
            public bool OutxDsrFlow
            {
                get { return Flags[OutxDsrFlowMask]; }
                set { Flags[OutxDsrFlowMask] = value; }
            }

            /// <summary>
            /// DTR信号の動作方法
            /// </summary>
            public BelreNia.MainForm.DtrControl DtrControl
            {
                get { return (BelreNia.MainForm.DtrControl)Flags[DtrControlSection]; }
                set { Flags[DtrControlSection] = (int)value; }
            }

            /// <summary>
            /// DSR信号が1:オンの場合受信を行う
            /// </summary>
            public bool DsrSensitivity
            {
                get { return Flags[DsrSensitivityMask]; }
                set { Flags[DsrSensitivityMask] = value; }
            }

            /// <summary>
            /// 受信バッファフルでXoffを送った後に送信を続ける
            /// </summary>
            public bool TxContinueOnXoff
            {
                get { return Flags[TxContinueOnXoffMask]; }
                set { Flags[TxContinueOnXoffMask] = value; }
            }

            /// <summary>
            /// Xoff送受信時の送受信の停止を有効
            /// </summary>
            public bool OutX
            {
                get { return Flags[OutXMask]; }
                set { Flags[OutXMask] = value; }
            }

            /// <summary>
            /// Xon送受信時の送受信を有効
            /// </summary>
            public bool InX
            {
                get { return Flags[InXMask]; }
                set { Flags[InXMask] = value; }
            }

            /// <summary>
            /// パリティチェック信号の置き換え文字を挿入
            /// </summary>
            public bool ReplaceErrorChar
            {
                get { return Flags[ReplaceErrorCharMask]; }
                set { Flags[ReplaceErrorCharMask] = value; }
            }

            /// <summary>
            /// NULLデータを捨てる
            /// </summary>
            public bool Null
            {
                get { return Flags[NullMask]; }
                set { Flags[NullMask] = value; }
            }

            /// <summary>
            /// RTS信号の動作方法
            /// </summary>
            public BelreNia.MainForm.RtsControl RtsControl
            {
                get { return (BelreNia.MainForm.RtsControl)Flags[RtsControlSection]; }
                set { Flags[RtsControlSection] = (int)value; }
            }

            /// <summary>
            /// エラー時に読み出し/書き込みを中止
            /// </summary>
            public bool AbortOnError
            {
                get { return Flags[AbortOnErrorMask]; }
                set { Flags[AbortOnErrorMask] = value; }
            }
            /// <summary>
            /// Keeps the two-byte gap after the flags so the limits that follow line up with the
            /// native layout.
            /// </summary>
            private ushort Reserved;
            internal ushort XonLimit;
            internal ushort XoffLimit;
            internal byte ByteSize;
            // The DCB's one-byte Parity and StopBits codes (stop bits: 0 one, 1 one and a half, 2 two).
            internal byte ParityMode;
            internal byte StopBitsMode;
            internal sbyte XonChar;
            internal sbyte XoffChar;
            internal sbyte ErrorChar;
            internal sbyte EofChar;
            internal sbyte EvtChar;
            private ushort ReservedTail;
        }
        /// <summary>
        /// COMMCONFIG構造体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COMMCONFIG
        {
            public Int32 dwSize;
            public Int16 wVersion;
            public Int16 wReserved;
            /// <summary>
            /// Stored by value, so its 28 bytes sit inline between the header fields and the
            /// provider fields.
            /// </summary>
            public Dcb dcb;
            public Int32 dwProviderSubType;
            public Int32 dwProviderOffset;
            public Int32 dwProviderSize;
            public byte wcProviderData;
        }
        #endregion
    }
}
