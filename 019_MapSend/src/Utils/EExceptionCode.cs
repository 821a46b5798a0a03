/*
 * Named result codes: 0 is EEC_UDS_OK, negative values run down from EEC_UDS_ERRBASE (-65535), and
 * positive values count up from EEC_UDS_SBASE (100000). Each value is distinct, so a raw code maps
 * back to exactly one name. Members are not declared in numeric order.
 */
namespace MapSend.Utils
{
    using System.Runtime.CompilerServices;

    public enum EExceptionCode
    {
        /// <summary>
        /// The negative codes fall one step at a time from here: EEC_UDS_INVARG is -65536,
        /// EEC_UDS_FAIL is -65537, and so on down to -65586.
        /// </summary>
        EEC_UDS_ERRBASE = -65535,
        EEC_UDS_FAIL = -65537,
        EEC_UDS_CMPFAILED = -65584,
        EEC_UDS_KEYCONFLICT = -65583,
        EEC_UDS_CONNFAILED = -65576,
        EEC_UDS_NO_CTXT = -65582,
        EEC_UDS_CONVERSIONFAIL = -65580,
        EEC_UDS_NOVAR = -65581,
        /// <summary>
        /// Cancel has two codes: this negative one and the positive EEC_UDS_S_CANCELLED (100003),
        /// so a check by sign alone puts them on opposite sides.
        /// </summary>
        EEC_UDS_E_CANCELLED = -65573,
        EEC_UDS_E_BIND = -65543,
        EEC_UDS_EINVAL = -65578,
        EEC_UDS_ENVFAILURE = -65575,
        EEC_UDS_DIVIDEBYZERO = -65554,
        EEC_UDS_INVALIDUOP = -65551,
        EEC_UDS_BADLAYOUT = -65556,
        EEC_UDS_INVALIDBOP = -65553,
        EEC_UDS_INVALIDCAST = -65552,
        EEC_UDS_INVALIDPARAM = -65562,
        EEC_UDS_INVINDEX = -65570,
        EEC_UDS_INVFLDNAME = -65571,
        EEC_UDS_INVSCHEMA = -65568,
        EEC_UDS_ENDOFROWSET = 100002,
        EEC_UDS_LIMITREACHED = -65579,
        EEC_UDS_MULTIVALPARAM = -65560,
        EEC_UDS_NESTEDTRAN = -65541,
        /// <summary>
        /// This is EEC_UDS_SBASE + 1 and EEC_UDS_ENDOFROWSET is + 2, so both pass a test of code
        /// &gt;= 0.
        /// </summary>
        EEC_UDS_FALSE = 100001,
        EEC_UDS_NOTIMPL = -65538,
        EEC_UDS_SYSBIND = -65565,
        EEC_UDS_BADORDINAL = -65550,
        /// <summary>
        /// Zero is also the default value of an unset EExceptionCode field.
        /// </summary>
        EEC_UDS_OK = 0,
        EEC_UDS_HASROOT = -65566,
        EEC_UDS_BADRELATION = -65546,
        EEC_UDS_FILTERSKIP = 100020,
        EEC_UDS_FILTERSTOP = 100021,
        EEC_UDS_NOINDEX = -65569,
        EEC_UDS_INVARG = -65536,
        EEC_UDS_NOREF = -65547,
        EEC_UDS_NORELATION = -65545,
        EEC_UDS_INVALIDREF = -65549,
        EEC_UDS_NOTFOUND = -65540,
        EEC_UDS_NOINIT = -65539,
        EEC_UDS_NOOBJECT = -65557,
        EEC_UDS_NULLVALUE = -65563,
        EEC_UDS_NULLEVAL = -65577,
        EEC_UDS_OUTOFRANGE = -65574,
        EEC_UDS_PARAMNOTFOUND = -65561,
        EEC_UDS_PARSEFAILED = -65558,
        EEC_UDS_QSNOINDEX = -65564,
        EEC_UDS_REFINTEGRITY = -65548,
        EEC_UDS_ROWSETCHANGED = -65585,
        EEC_UDS_SBASE = 100000,
        EEC_UDS_NOSINKS = 100103,
        EEC_UDS_S_CANCELLED = 100003,
        EEC_UDS_SYSCREATE = -65567,
        EEC_UDS_UNEXPECTED = -65559,
        EEC_UDS_UNSAVED = -65544,
        EEC_UDS_NOELEMENT = -65586,
        EEC_UDS_NCCANCEL = 100050,
        EEC_UDS_NCSKIP = 100051,
        EEC_UDS_VALUEEQUAL = 100100,
        EEC_UDS_VALUELESS = 100101,
        EEC_UDS_VALUEGREATER = 100102,
        EEC_UDS_DBERROR = -65542,
        EEC_UDS_NOFILE = -65555,
        EEC_UDS_NOENT = -65572,
        /// <summary>
        /// This breaks the run of codes, since -65587 to -65593 have no name, and casting one of
        /// them gives an unnamed value.
        /// </summary>
        EEC_UDS_NOFREESPACE = -65594
    }
}
