// Stand-in for the meshing application's automation API (AlgFrameLib): its event interface and
// the connection point that keeps the sinks advised on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace AlgFrameLib
{
    [Guid("6A3C1D52-8E0F-4B7A-9C21-5D4E3F2A1B90"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IApplicationEvents
    {
        void DataAvailable(object Info, bool Available);
        void CreatingNewModel(ref bool Cancel);
        void CreatedNewModel();
        void OpeningModel(string FileName, string Opener, ref bool Cancel);
        void OpenedModel(string FileName, string Opener);
        void MergingModel(string FileName, string Merger, ref bool Cancel);
        void MergedModel(string FileName, string Merger);
        void QueryExit(ref bool Cancel);
        void SavingModel(string FileName, string Saver, ref bool Cancel);
        void SavedModel(string FileName, string Saver);
        void ClosingModel(ref bool Cancel);
        void ClosedModel();
        void Startup();
        void Shutdown();
        void ExportingModel(string FileName, string Exporter, ref bool Cancel);
        void ExportedModel(string FileName, string Exporter);
    }

    /// <summary>Keeps the sinks advised for one event interface, by cookie.</summary>
    class ConnectionPoint : IConnectionPoint
    {
        readonly IConnectionPointContainer mContainer;
        readonly Dictionary<int, _IApplicationEvents> mSinks = new Dictionary<int, _IApplicationEvents>();
        int mNextCookie = 1;

        public ConnectionPoint(IConnectionPointContainer container)
        {
            mContainer = container;
        }

        public ICollection<_IApplicationEvents> Sinks { get { return new List<_IApplicationEvents>(mSinks.Values); } }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            var sink = pUnkSink as _IApplicationEvents;
            if (sink == null)
                throw new COMException("The sink does not implement the event interface.", unchecked((int)0x80040202));
            pdwCookie = mNextCookie++;
            mSinks.Add(pdwCookie, sink);
        }

        public void Unadvise(int dwCookie)
        {
            if (!mSinks.Remove(dwCookie))
                throw new COMException("No sink is advised under that cookie.", unchecked((int)0x80040200));
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IApplicationEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = mContainer;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            // Enumeration throws NotSupportedException in this stub; under the COM contract a
            // connection point that can't enumerate its connections returns E_NOTIMPL instead.
            throw new NotSupportedException("Sinks are not enumerated.");
        }
    }
}
