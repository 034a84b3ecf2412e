using System;

namespace DesktopDialing
{
    /// <summary>
    /// Holds a snapshot of a process, with every property stored as text. The constructor is
    /// private, so instances can only be created inside this class.
    /// </summary>
    internal class FocusedWindowProcess
    {
        /// <summary>
        /// The parameters map one to one onto the same-named properties. Both the 32-bit and 64-bit
        /// memory figures are kept because they are separate properties of the underlying process
        /// object.
        /// </summary>
        private FocusedWindowProcess(String _Handle, String _id, String _MainModule, String _MainWindowHandle, String _MainWindowTitle, String _NonpagedSystemMemorySize, String _NonpagedSystemMemorySize64, String _PagedMemorySize, String _PagedMemorySize64, String _PagedSystemMemorySize, String _PagedSystemMemorySize64, String _PeakPagedMemorySize, String _PeakPagedMemorySize64, String _PeakVirtualMemorySize, String _PeakVirtualMemorySize64, String _PeakWorkingSet, String _PeakWorkingSet64, String _PrivateMemorySize, String _PrivateMemorySize64, String _PrivilegedProcessorTime, String _ProcessName, String _Responding, String _SessionId, String _TotalProcessorTime, String _UserProcessorTime, String _VirtualMemorySize, String _VirtualMemorySize64, String _WorkingSet, String _WorkingSet64)
        {
            this._Handle = _Handle;
            this._id = _id;
            this._MainModule = _MainModule;
            this._MainWindowHandle = _MainWindowHandle;
            this._MainWindowTitle = _MainWindowTitle;
            this._NonpagedSystemMemorySize = _NonpagedSystemMemorySize;
            this._NonpagedSystemMemorySize64 = _NonpagedSystemMemorySize64;
            this._PagedMemorySize = _PagedMemorySize;
            this._PagedMemorySize64 = _PagedMemorySize64;
            this._PagedSystemMemorySize = _PagedSystemMemorySize;
            this._PagedSystemMemorySize64 = _PagedSystemMemorySize64;
            this._PeakPagedMemorySize = _PeakPagedMemorySize;
            this._PeakPagedMemorySize64 = _PeakPagedMemorySize64;
            this._PeakVirtualMemorySize = _PeakVirtualMemorySize;
            this._PeakVirtualMemorySize64 = _PeakVirtualMemorySize64;
            this._PeakWorkingSet = _PeakWorkingSet;
            this._PeakWorkingSet64 = _PeakWorkingSet64;
            this._PrivateMemorySize = _PrivateMemorySize;
            this._PrivateMemorySize64 = _PrivateMemorySize64;
            this._PrivilegedProcessorTime = _PrivilegedProcessorTime;
            this._ProcessName = _ProcessName;
            this._Responding = _Responding;
            this._SessionId = _SessionId;
            this._TotalProcessorTime = _TotalProcessorTime;
            this._UserProcessorTime = _UserProcessorTime;
            this._VirtualMemorySize = _VirtualMemorySize;
            this._VirtualMemorySize64 = _VirtualMemorySize64;
            this._WorkingSet = _WorkingSet;
            this._WorkingSet64 = _WorkingSet64;
        }

        /// <summary>
        /// All properties are private auto-properties, so they are readable only within this class.
        /// </summary>
        private String _Handle
        {
            get;
            set;
        }

        private String _id
        {
            get;
            set;
        }

        private String _MainModule
        {
            get;
            set;
        }

        private String _MainWindowHandle
        {
            get;
            set;
        }

        private String _MainWindowTitle
        {
            get;
            set;
        }

        private String _NonpagedSystemMemorySize
        {
            get;
            set;
        }

        private String _NonpagedSystemMemorySize64
        {
            get;
            set;
        }

        private String _PagedMemorySize
        {
            get;
            set;
        }

        private String _PagedMemorySize64
        {
            get;
            set;
        }

        private String _PagedSystemMemorySize
        {
            get;
            set;
        }

        private String _PagedSystemMemorySize64
        {
            get;
            set;
        }

        private String _PeakPagedMemorySize
        {
            get;
            set;
        }

        private String _PeakPagedMemorySize64
        {
            get;
            set;
        }

        private String _PeakVirtualMemorySize
        {
            get;
            set;
        }

        private String _PeakVirtualMemorySize64
        {
            get;
            set;
        }

        private String _PeakWorkingSet
        {
            get;
            set;
        }

        private String _PeakWorkingSet64
        {
            get;
            set;
        }

        private String _PrivateMemorySize
        {
            get;
            set;
        }

        private String _PrivateMemorySize64
        {
            get;
            set;
        }

        private String _PrivilegedProcessorTime
        {
            get;
            set;
        }

        private String _ProcessName
        {
            get;
            set;
        }

        private String _Responding
        {
            get;
            set;
        }

        private String _SessionId
        {
            get;
            set;
        }

        private String _TotalProcessorTime
        {
            get;
            set;
        }

        private String _UserProcessorTime
        {
            get;
            set;
        }

        private String _VirtualMemorySize
        {
            get;
            set;
        }

        private String _VirtualMemorySize64
        {
            get;
            set;
        }

        private String _WorkingSet
        {
            get;
            set;
        }

        private String _WorkingSet64
        {
            get;
            set;
        }
    }
}
