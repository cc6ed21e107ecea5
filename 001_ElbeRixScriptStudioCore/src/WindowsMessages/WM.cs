/*
 * Win32 window-message numbers, listed by name and written in a mix of hex and decimal, so a value
 * may appear in either base: ASKCBFORMATNAME is 780, which is 0x30C. Several names share one
 * value, either as range markers or as aliases. All are const, so they are inlined into the code
 * that uses them at compile time.
 */
namespace WindowsMessages
{
    class WM
    {
        internal const int ACTIVATE = 0x6;
        internal const int ACTIVATEAPP = 0x1C;
        /// <summary>
        /// APP (0x8000) and USER (0x400) are bases, not messages. Private message numbers are
        /// formed by adding an offset to them, e.g. USER + 1 is 0x401.
        /// </summary>
        internal const int APP = 0x8000;
        internal const int ASKCBFORMATNAME = 780;
        internal const int CANCELJOURNAL = 0x4B;
        internal const int CANCELMODE = 0x1F;
        internal const int CAPTURECHANGED = 0x215;
        internal const int CHANGECBCHAIN = 781;
        internal const int CHAR = 0x102;
        internal const int CHARTOITEM = 0x2F;
        internal const int CHILDACTIVATE = 0x22;
        internal const int CLEAR = 0x303;
        internal const int CLOSE = 0x10;
        /// <summary>
        /// COALESCE_FIRST to COALESCE_LAST is 912 to 927, i.e. 0x390 to 0x39F, a bounded range
        /// rather than single messages.
        /// </summary>
        internal const int COALESCE_FIRST = 912;
        internal const int COALESCE_LAST = 927;
        internal const int COMMAND = 0x111;
        internal const int COMMNOTIFY = 0x44;
        internal const int COMPACTING = 0x41;
        internal const int COMPAREITEM = 0x39;
        internal const int CONTEXTMENU = 0x7B;
        internal const int COPY = 0x301;
        internal const int COPYDATA = 0x4A;
        internal const int CREATE = 1;
        internal const int CTLCOLOR = 0x19;
        /// <summary>
        /// CTLCOLORMSGBOX 0x132 through CTLCOLORSTATIC 0x138 form one run. CTLCOLORDLG is written
        /// below in decimal as 310, which is 0x136, inside that run.
        /// </summary>
        internal const int CTLCOLORBTN = 0x135;
        internal const int CTLCOLORDLG = 310;
        internal const int CTLCOLOREDIT = 0x133;
        internal const int CTLCOLORLISTBOX = 0x134;
        internal const int CTLCOLORMSGBOX = 0x132;
        internal const int CTLCOLORSCROLLBAR = 0x137;
        internal const int CTLCOLORSTATIC = 0x138;
        internal const int CUT = 0x300;
        /// <summary>
        /// The DDE messages span 992 to 1000 (0x3E0 to 0x3E8). DDE_FIRST equals DDE_INITIATE and
        /// DDE_LAST equals DDE_EXECUTE, so a range test is FIRST &lt;= msg &lt;= LAST with both
        /// ends included.
        /// </summary>
        internal const int DDE_ACK = 996;
        internal const int DDE_ADVISE = 994;
        internal const int DDE_DATA = 997;
        internal const int DDE_EXECUTE = 0x3E8;
        internal const int DDE_FIRST = 992;
        internal const int DDE_INITIATE = 992;
        internal const int DDE_LAST = 0x3E8;
        internal const int DDE_POKE = 999;
        internal const int DDE_REQUEST = 998;
        internal const int DDE_TERMINATE = 993;
        internal const int DDE_UNADVISE = 995;
        internal const int DEADCHAR = 0x103;
        internal const int DELETEITEM = 0x2D;
        internal const int DESTROY = 2;
        internal const int DESTROYCLIPBOARD = 0x307;
        internal const int DEVICECHANGE = 0x219;
        internal const int DEVMODECHANGE = 0x1B;
        internal const int DISPLAYCHANGE = 0x7E;
        internal const int DRAWCLIPBOARD = 0x308;
        internal const int DRAWITEM = 0x2B;
        internal const int DROPFILES = 0x233;
        /// <summary>
        /// The low numbers here are decimal and consecutive: ENABLE 10, SETREDRAW 11, SETTEXT 12,
        /// GETTEXT 13, GETTEXTLENGTH 14, PAINT 15.
        /// </summary>
        internal const int ENABLE = 10;
        internal const int ENDSESSION = 0x16;
        internal const int ENTERIDLE = 0x121;
        internal const int ENTERMENULOOP = 0x211;
        internal const int ENTERSIZEMOVE = 0x231;
        /// <summary>
        /// 20 in decimal, i.e. 0x14.
        /// </summary>
        internal const int ERASEBKGND = 20;
        /// <summary>
        /// 530 in decimal is 0x212, one above ENTERMENULOOP (0x211).
        /// </summary>
        internal const int EXITMENULOOP = 530;
        internal const int EXITSIZEMOVE = 0x232;
        internal const int FONTCHANGE = 0x1D;
        internal const int GETDLGCODE = 0x87;
        internal const int GETFONT = 0x31;
        internal const int GETHOTKEY = 0x33;
        internal const int GETICON = 0x7F;
        internal const int GETMINMAXINFO = 0x24;
        internal const int GETTEXT = 13;
        internal const int GETTEXTLENGTH = 14;
        /// <summary>
        /// HANDHELDFIRST and HANDHELDLAST bound the range 0x358 to 0x35F.
        /// </summary>
        internal const int HANDHELDFIRST = 0x358;
        internal const int HANDHELDLAST = 0x35F;
        internal const int HELP = 0x53;
        internal const int HOTKEY = 0x312;
        internal const int HSCROLL = 0x114;
        internal const int HSCROLLCLIPBOARD = 0x30E;
        internal const int ICONERASEBKGND = 0x27;
        internal const int IME_CHAR = 0x286;
        internal const int IME_COMPOSITION = 0x10F;
        internal const int IME_COMPOSITIONFULL = 0x284;
        internal const int IME_CONTROL = 0x283;
        /// <summary>
        /// 270 in decimal is 0x10E, one above IME_STARTCOMPOSITION (0x10D).
        /// </summary>
        internal const int IME_ENDCOMPOSITION = 270;
        internal const int IME_KEYDOWN = 0x290;
        /// <summary>
        /// 271 is 0x10F, the same number as IME_COMPOSITION, so a C# switch cannot list both as
        /// separate case labels.
        /// </summary>
        internal const int IME_KEYLAST = 271;
        internal const int IME_KEYUP = 0x291;
        internal const int IME_NOTIFY = 0x282;
        internal const int IME_SELECT = 0x285;
        internal const int IME_SETCONTEXT = 0x281;
        internal const int IME_STARTCOMPOSITION = 0x10D;
        internal const int INITDIALOG = 0x110;
        internal const int INITMENU = 0x116;
        internal const int INITMENUPOPUP = 0x117;
        internal const int INPUTLANGCHANGE = 0x51;
        /// <summary>
        /// 80 in decimal is 0x50, one below INPUTLANGCHANGE (0x51).
        /// </summary>
        internal const int INPUTLANGCHANGEREQUEST = 80;
        /// <summary>
        /// KEYDOWN and KEYFIRST share 0x100. KEYFIRST to KEYLAST (0x108) brackets the keyboard
        /// messages, including SYSKEYDOWN, which is written below as 260 = 0x104.
        /// </summary>
        internal const int KEYDOWN = 0x100;
        internal const int KEYFIRST = 0x100;
        internal const int KEYLAST = 0x108;
        internal const int KEYUP = 0x101;
        internal const int KILLFOCUS = 8;
        /// <summary>
        /// Mouse buttons follow a DOWN, UP, DBLCLK pattern: left is 0x201 to 0x203, right is 0x204
        /// to 0x206, and middle is 0x207 to 0x209.
        /// </summary>
        internal const int LBUTTONDBLCLK = 0x203;
        internal const int LBUTTONDOWN = 0x201;
        internal const int LBUTTONUP = 0x202;
        internal const int MBUTTONDBLCLK = 0x209;
        internal const int MBUTTONDOWN = 0x207;
        /// <summary>
        /// 520 in decimal is 0x208, between MBUTTONDOWN 0x207 and MBUTTONDBLCLK 0x209.
        /// </summary>
        internal const int MBUTTONUP = 520;
        internal const int MDIACTIVATE = 0x222;
        internal const int MDICASCADE = 0x227;
        internal const int MDICREATE = 0x220;
        internal const int MDIDESTROY = 0x221;
        internal const int MDIGETACTIVE = 0x229;
        internal const int MDIICONARRANGE = 0x228;
        internal const int MDIMAXIMIZE = 0x225;
        internal const int MDINEXT = 0x224;
        internal const int MDIREFRESHMENU = 0x234;
        internal const int MDIRESTORE = 0x223;
        /// <summary>
        /// 560 is 0x230, and MDITILE's 550 is 0x226. Both lie in the MDI block that starts at
        /// MDICREATE 0x220.
        /// </summary>
        internal const int MDISETMENU = 560;
        internal const int MDITILE = 550;
        internal const int MEASUREITEM = 0x2C;
        internal const int MENUCHAR = 0x120;
        internal const int MENUSELECT = 0x11F;
        internal const int MOUSEACTIVATE = 0x21;
        /// <summary>
        /// MOUSEFIRST equals MOUSEMOVE (0x200) and MOUSELAST equals MOUSEWHEEL (0x20A). MOUSEHOVER
        /// (0x2A1) and MOUSELEAVE (0x2A3) fall outside that range.
        /// </summary>
        internal const int MOUSEFIRST = 0x200;
        internal const int MOUSEHOVER = 0x2A1;
        internal const int MOUSELAST = 0x20A;
        internal const int MOUSELEAVE = 0x2A3;
        internal const int MOUSEMOVE = 0x200;
        internal const int MOUSEWHEEL = 0x20A;
        internal const int MOVE = 3;
        internal const int MOVING = 0x216;
        internal const int NCACTIVATE = 0x86;
        internal const int NCCALCSIZE = 0x83;
        internal const int NCCREATE = 0x81;
        /// <summary>
        /// 130 in decimal is 0x82, right after NCCREATE (0x81).
        /// </summary>
        internal const int NCDESTROY = 130;
        internal const int NCHITTEST = 0x84;
        /// <summary>
        /// Non-client mouse messages sit 0x160 below the client ones: LBUTTONDOWN 0x201 − 0x160 =
        /// NCLBUTTONDOWN 0xA1, and NCMOUSEMOVE is 160 = 0xA0 = 0x200 − 0x160.
        /// </summary>
        internal const int NCLBUTTONDBLCLK = 0xA3;
        internal const int NCLBUTTONDOWN = 0xA1;
        internal const int NCLBUTTONUP = 0xA2;
        internal const int NCMBUTTONDBLCLK = 0xA9;
        internal const int NCMBUTTONDOWN = 0xA7;
        internal const int NCMBUTTONUP = 0xA8;
        internal const int NCMOUSEMOVE = 160;
        internal const int NCPAINT = 0x85;
        internal const int NCRBUTTONDBLCLK = 0xA6;
        internal const int NCRBUTTONDOWN = 0xA4;
        internal const int NCRBUTTONUP = 0xA5;
        internal const int NEXTDLGCTL = 0x28;
        internal const int NEXTMENU = 0x213;
        internal const int NOTIFY = 0x4E;
        internal const int NOTIFYFORMAT = 0x55;
        /// <summary>
        /// Message number 0, which carries no action.
        /// </summary>
        internal const int NULL = 0;
        internal const int PAINT = 15;
        internal const int PAINTCLIPBOARD = 0x309;
        internal const int PAINTICON = 0x26;
        internal const int PALETTECHANGED = 0x311;
        internal const int PALETTEISCHANGING = 0x310;
        internal const int PARENTNOTIFY = 0x210;
        /// <summary>
        /// 770 in decimal is 0x302. Together with CUT 0x300, COPY 0x301, CLEAR 0x303 and UNDO
        /// 0x304, the clipboard edit messages run consecutively.
        /// </summary>
        internal const int PASTE = 770;
        /// <summary>
        /// PENWINFIRST to PENWINLAST marks the range 0x380 to 0x38F.
        /// </summary>
        internal const int PENWINFIRST = 0x380;
        internal const int PENWINLAST = 0x38F;
        internal const int POWER = 0x48;
        internal const int POWERBROADCAST = 0x218;
        internal const int PRINT = 0x317;
        internal const int PRINTCLIENT = 0x318;
        internal const int QUERYDRAGICON = 0x37;
        internal const int QUERYENDSESSION = 0x11;
        internal const int QUERYNEWPALETTE = 0x30F;
        internal const int QUERYOPEN = 0x13;
        internal const int QUEUESYNC = 0x23;
        internal const int QUIT = 0x12;
        internal const int RBUTTONDBLCLK = 0x206;
        internal const int RBUTTONDOWN = 0x204;
        internal const int RBUTTONUP = 0x205;
        internal const int RENDERALLFORMATS = 0x306;
        internal const int RENDERFORMAT = 0x305;
        internal const int SETCURSOR = 0x20;
        internal const int SETFOCUS = 7;
        internal const int SETFONT = 0x30;
        /// <summary>
        /// 50 in decimal is 0x32, one below GETHOTKEY (0x33).
        /// </summary>
        internal const int SETHOTKEY = 50;
        internal const int SETICON = 0x80;
        internal const int SETREDRAW = 11;
        internal const int SETTEXT = 12;
        /// <summary>
        /// SETTINGCHANGE and WININICHANGE both equal 0x1A, so either name matches the same message.
        /// </summary>
        internal const int SETTINGCHANGE = 0x1A;
        internal const int SHOWWINDOW = 0x18;
        internal const int SIZE = 5;
        internal const int SIZECLIPBOARD = 0x30B;
        internal const int SIZING = 0x214;
        internal const int SPOOLERSTATUS = 0x2A;
        internal const int STYLECHANGED = 0x7D;
        internal const int STYLECHANGING = 0x7C;
        internal const int SYSCHAR = 0x106;
        internal const int SYSCOLORCHANGE = 0x15;
        internal const int SYSCOMMAND = 0x112;
        internal const int SYSDEADCHAR = 0x107;
        internal const int SYSKEYDOWN = 260;
        internal const int SYSKEYUP = 0x105;
        internal const int SYSTEMERROR = 0x17;
        internal const int TCARD = 0x52;
        internal const int TIMECHANGE = 0x1E;
        internal const int TIMER = 0x113;
        internal const int UNDO = 0x304;
        internal const int USER = 0x400;
        internal const int USERCHANGED = 0x54;
        internal const int VKEYTOITEM = 0x2E;
        internal const int VSCROLL = 0x115;
        internal const int VSCROLLCLIPBOARD = 0x30A;
        internal const int WINDOWPOSCHANGED = 0x47;
        /// <summary>
        /// 70 in decimal is 0x46, one below WINDOWPOSCHANGED (0x47).
        /// </summary>
        internal const int WINDOWPOSCHANGING = 70;
        internal const int WININICHANGE = 0x1A;
    }
}
