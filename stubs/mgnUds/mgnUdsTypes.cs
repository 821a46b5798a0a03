// Stand-in for the value types of the vendor's user-data store engine: the nullable field
// wrapper, its status codes and exception, and the enumerations of its notifications, handler
// answers, object types and synchronisation. Names are those the program uses; where the program
// spells one meaning several ways, the spellings share one value.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace mgnUds
{
    /// <summary>
    /// A record field that may hold no value (IsNull); converts to and from its value. A field read
    /// from a record writes a new Value back into that record.
    /// </summary>
    public sealed class mgnUdsField<T>
    {
        private T m_value;
        private bool m_null;
        internal mgnUdsObjectBaseRoot m_owner;
        internal string m_name;

        public mgnUdsField() { m_null = true; }
        public mgnUdsField(T value) { m_value = value; m_null = value == null; }

        public bool IsNull() { return m_null; }

        public T Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                m_null = value == null;
                if (m_owner != null)
                    m_owner.SetField(m_name, this);
            }
        }

        /// <summary>A null field gives the type's default (null for strings).</summary>
        public static implicit operator T(mgnUdsField<T> field) { return (object)field == null ? default(T) : field.m_value; }
        public static implicit operator mgnUdsField<T>(T value) { return new mgnUdsField<T>(value); }

        private static int Compare(T a, T b) { return Comparer<T>.Default.Compare(a, b); }
        public static bool operator <(mgnUdsField<T> a, mgnUdsField<T> b) { return Compare(a, b) < 0; }
        public static bool operator >(mgnUdsField<T> a, mgnUdsField<T> b) { return Compare(a, b) > 0; }
        public static bool operator <(mgnUdsField<T> a, T b) { return Compare(a, b) < 0; }
        public static bool operator >(mgnUdsField<T> a, T b) { return Compare(a, b) > 0; }
        public static bool operator <(T a, mgnUdsField<T> b) { return Compare(a, b) < 0; }
        public static bool operator >(T a, mgnUdsField<T> b) { return Compare(a, b) > 0; }

        public override string ToString() { return m_null ? "" : Convert.ToString(m_value, CultureInfo.InvariantCulture); }
    }

    public static class mgnUdsFieldExtensions
    {
        public static string ToLower(this mgnUdsField<string> field) { return ((string)field).ToLower(); }
    }

    /// <summary>Status codes (the program mirrors them in its EExceptionCode enum).</summary>
    public enum mgnUdsError
    {
        mgnStatus_OK = 0,
        mgnError_Abort = -65573,
    }

    /// <summary>A status code as the engine reports it.</summary>
    public struct mgnUdsStatusCode
    {
        public int Code;
        public static implicit operator mgnUdsStatusCode(int code) { return new mgnUdsStatusCode { Code = code }; }
        public static implicit operator int(mgnUdsStatusCode status) { return status.Code; }
    }

    public class mgnUdsException : Exception
    {
        private readonly int m_status;
        public mgnUdsException(int status) : base("User data store error " + status) { m_status = status; }
        public int GetStatus() { return m_status; }
    }

    /// <summary>
    /// What the engine tells an OnNotify handler about a record it is about to store: its name is
    /// already taken, it is about to be added, it is being written; or an error.
    /// </summary>
    public enum mgnUdsNotification
    {
        preNamedObjectUpdate = 1,
        mgnudnBeforeInsert = preNamedObjectUpdate,
        on_event_delete = preNamedObjectUpdate,
        udnRecordDeleteReg = preNamedObjectUpdate,
        preAddRecord = 2,
        udnValidateFieldInsert = preAddRecord,
        mgnudnAfterInsert = 3,
        on_event_write = mgnudnAfterInsert,
        mgnUdsNotification_Finished = mgnudnAfterInsert,
        mgnUdsNotification_Error = 4,
    }

    /// <summary>A handler's answer: go on, skip this record, or stop the whole operation.</summary>
    public enum mgnHandlerResponse
    {
        handled = 0,
        hrOK = handled,
        txtObjectOK = handled,
        mgnUdsRespOK = handled,
        mgnUdsRespContinue = handled,
        HResp_Continue = handled,
        AllowOperation = handled,
        mgnUds_HR_DEFAULT = handled,
        urDefault = handled,
        urIgnore = handled,
        skipObject = 1,
        txtSkipObject = skipObject,
        hrOldObject = skipObject,
        urSkipRec = skipObject,
        cancel = 2,
        txtAbortProcessing = cancel,
        mgnUdsRespCancelOperation = cancel,
        mgnUdsRespStopOperation = cancel,
        /// <summary>No answer given; the engine goes on as with handled.</summary>
        notHandled = 3,
    }

    public enum mgnUdsObjectTypes
    {
        mgnudtWaypoint = 1,
        CModType_Waypoint = mgnudtWaypoint,
        uotWayPoint = mgnudtWaypoint,
        mgnUds_UTID_WAYPOINT = mgnudtWaypoint,
        mgnudtGeoCache = 2,
        CModType_Geocache = mgnudtGeoCache,
        mgnUdsObjectType_UserFile = 3,
    }

    public enum formatType
    {
        gpxFormat = 1,
        Gpx = gpxFormat,
        gpx11_0 = gpxFormat,
        mgnUds_FT_GPX = gpxFormat,
    }

    public enum IndexSeekType
    {
        Equal = 0,
        U_IST_KEY_EQUAL = Equal,
    }

    /// <summary>
    /// Direction of a synchronisation pass between the two stores given to
    /// mgnCUdsNetSynchronization.Start(server, client).
    /// </summary>
    public enum mgnNetSyncDirection
    {
        syncFromServer = 1,
        OnlyInput = syncFromServer,
        syncToServer = 2,
        syncSlow = 3,
    }

    /// <summary>
    /// Answer to a conflict: the record of the side being copied from replaces the other one
    /// (replaceFromServer), the other way round (replaceToServer), leave both, or stop.
    /// </summary>
    public enum mgnNetConflictResolution
    {
        replaceFromServer = 1,
        ResolutionPc = replaceFromServer,
        replaceToServer = 2,
        ResolutionDevice = replaceToServer,
        ResolutionSkip = 3,
        cancel = 4,
    }

    /// <summary>One row of the media table: where files of a MIME type/extension live on the PC and on the unit.</summary>
    public class UdsSettings
    {
        public string csMimeType;
        public string csExt;
        public string csPcPath;
        public string csUnitPath;
    }
}
