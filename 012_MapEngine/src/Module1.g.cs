using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using ATL;
using MapEngine;

internal partial class Module1
{
  internal static Double IntegerPower(Double _X, Int32 _Y)
  {
    UInt32 _N;
    if (_Y >= 0)
      _N = (UInt32)_Y;
    else
      _N = (UInt32)(- _Y);
    Double _Z = 1L;
    for (;; )
    {
      if ((_N & 1) != 0)
        _Z *= _X;
      if ((_N >>= 1) == 0)
        break;
      _X *= _X;
    }
    return _Y < 0 ? 1 / _Z : _Z;
  }

  internal static Double pow(Double _X, Int32 _Y)
  {
    return (Double)(IntegerPower(_X, _Y));
  }

  internal static unsafe void SetOriginalRect(CoordinateSystemBase* _this, Double l, Double t, Double r, Double b)
  {
    _this->m_rcOrig.left = l;
    _this->m_rcOrig.right = r;
    _this->m_rcOrig.bottom = t;
    _this->m_rcOrig.top = b;
    ++ _this->InverseCalculated;
  }

  internal static Int32 GetDefaultLimit()
  {
    return 20000;
  }

  internal static Int32 GetDefaultLimit2()
  {
    return 20000;
  }

  internal static Int32 GetDefaultLimit3()
  {
    return 20000;
  }

  internal static unsafe UInt32 StreamAddRef(DataStream* _Ptr)
  {
    return (UInt32)(++ _Ptr->m_lRefCount);
  }

  internal static unsafe UInt32 StreamRelease(DataStream* _Ptr)
  {
    return (UInt32)(-- _Ptr->m_lRefCount);
  }

  internal static unsafe void DestroyDataStream(DataStream* _Ptr)
  {
  }

  internal static unsafe Int32 StreamWrite(DataStream* _Ptr, Byte* pv, UInt32 cb, UInt32* pcbWritten)
  {
    return -1;
  }

  internal static String FormatDownloadSpeed(Int32 downloadSpeed)
  {
    Int32 speed = downloadSpeed / 1024;
    if (speed == 0)
      return "0 KB/s";
    return speed.ToString("####") + " KB/s";
  }

  internal static unsafe void SetVertexTexture(Vertex2DTexture* a, Double x, Double y, Double u, Double v)
  {
    a->x = (Single)(x);
    a->y = (Single)(y);
    a->z = 0F;
    a->rhw = 1F;
    a->u = (Single)(u);
    a->v = (Single)(v);
  }

  internal static unsafe void SetVertexDiffuse(VertexDiffuse* a, Double x, Double y, UInt32 c)
  {
    a->x = (Single)(x);
    a->y = (Single)(y);
    a->z = 0F;
    a->rhw = 1F;
    a->diffuse = (Int32)(c);
  }

  internal static unsafe VertexDiffuse* InitVertexDiffuse(VertexDiffuse* _this)
  {
    return _this;
  }

  internal static Single sqrt(Single _X)
  {
    return (Single)(Math.Sqrt(_X));
  }

  internal static Single sqrtf(Single _X)
  {
    return (Single)(Math.Sqrt(_X));
  }

  internal static unsafe SFRect* RectInit(SFRect* _this)
  {
    RectReset(_this);
    return _this;
  }

  internal static unsafe SFRect* RectInit(SFRect* _this, Double left, Double top, Double right, Double bottom)
  {
    RectSet(_this, left, top, right, bottom);
    return _this;
  }

  internal static unsafe SFRect* RectInit(SFRect* _this, LAYERRECT* lr)
  {
    _this->left = lr->left;
    _this->bottom = lr->bottom;
    _this->right = lr->right;
    _this->top = lr->top;
    return _this;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectContains(SFRect* _this, Double x, Double y)
  {
    return (x >= _this->left && x <= _this->right && y <= _this->top &&
      y >= _this->bottom ? 1 : 0) != 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectContains(SFRect* _this, SFRect* Rect)
  {
    return (RectContains(_this, Rect->left, Rect->bottom) &&
      RectContains(_this, Rect->right, Rect->top) ? 1 : 0) != 0;
  }

  internal static unsafe void RectSet(SFRect* _this, Double left0, Double top0, Double right0,
    Double bottom0)
  {
    _this->left = left0;
    _this->bottom = top0;
    _this->right = right0;
    _this->top = bottom0;
  }

  internal static unsafe Int32 RectEquals(SFRect* _this, SFRect* r)
  {
    return (_this->bottom == r->bottom && _this->left == r->left && _this->top ==
      r->top && _this->right == r->right ? 1 : 0);
  }

  internal static unsafe Int32 RectNotEquals(SFRect* _this, SFRect* r)
  {
    return (RectEquals(_this, r) == 0 ? 1 : 0);
  }

  internal static unsafe void RectUnion(SFRect* _this, SFRect* rect)
  {
    if (_this->left > rect->left || _this->left == -3.4028234663852886E+38)
      _this->left = rect->left;
    if (_this->right < rect->right || _this->right == 3.4028234663852886E+38)
      _this->right = rect->right;
    if (_this->bottom > rect->bottom || _this->bottom == -3.4028234663852886E+38)
      _this->bottom = rect->bottom;
    if (_this->top < rect->top || _this->top == 3.4028234663852886E+38)
      _this->top = rect->top;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectIsSet(SFRect* _this)
  {
    return (_this->left == -3.4028234663852886E+38 && _this->right == 3.4028234663852886E+38 &&
      _this->bottom == -3.4028234663852886E+38 && _this->top == 3.4028234663852886E+38 ?
      0 : 1) != 0;
  }

  internal static unsafe void RectReset(SFRect* _this)
  {
    _this->bottom = -3.4028234663852886E+38;
    _this->left = -3.4028234663852886E+38;
    _this->top = 3.4028234663852886E+38;
    _this->right = 3.4028234663852886E+38;
  }

  internal static unsafe void RectZero(SFRect* _this)
  {
    _this->top = 0D;
    _this->right = 0D;
    _this->bottom = 0D;
    _this->left = 0D;
  }

  internal static unsafe void RectClampToGeo(SFRect* _this)
  {
    if (_this->left < -180)
      _this->left = -180D;
    else if (_this->left > 180)
      _this->left = 180D;
    if (_this->right < -180)
      _this->right = -180D;
    if (_this->right > 180)
      _this->right = 180D;
    if (_this->bottom < -90)
      _this->bottom = -90D;
    if (_this->bottom > 90)
      _this->bottom = 90D;
    if (_this->top < -90)
      _this->top = -90D;
    if (_this->top > 90)
      _this->top = 90D;
  }

  internal static unsafe void RectNormalize(SFRect* _this)
  {
    Double t0;
    if (_this->left > _this->right)
    {
      t0 = _this->left;
      _this->left = _this->right;
      _this->right = t0;
    }
    if (_this->bottom > _this->top)
    {
      t0 = _this->bottom;
      _this->bottom = _this->top;
      _this->top = t0;
    }
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectIsValid(SFRect* _this)
  {
    return (_this->bottom <= _this->top && _this->right >= _this->left ? 1 : 0) != 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectIntersect(SFRect* _this, SFRect* rc1, SFRect* rc2)
  {
    Double t0, l0, b0, r0;
    if (rc1->left > rc2->left)
      l0 = rc1->left;
    else
      l0 = rc2->left;
    _this->left = l0;
    if (rc1->right < rc2->right)
      r0 = rc1->right;
    else
      r0 = rc2->right;
    _this->right = r0;
    if (rc1->bottom > rc2->bottom)
      b0 = rc1->bottom;
    else
      b0 = rc2->bottom;
    _this->bottom = b0;
    if (rc1->top < rc2->top)
      t0 = rc1->top;
    else
      t0 = rc2->top;
    _this->top = t0;
    if (r0 - l0 >= 0 && t0 - b0 >= 0)
      return true;
    RectReset(_this);
    return false;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean RectIsTiny(SFRect* _this, Double epsilon)
  {
    return (Math.Abs(_this->left - _this->right) < epsilon && Math.Abs(_this->bottom -
      _this->top) < epsilon ? 1 : 0) != 0;
  }

  internal static UInt16 ExpandColorChannel(UInt16 number, UInt16 bits_qty)
  {
    return (UInt16)((number >> bits_qty * 2 - 8) + (number << 8 - bits_qty));
  }

  internal static Color ColorFromRgb565(Int32 color_16bits)
  {
    return Color.FromArgb(255, (Int32)(ExpandColorChannel((UInt16)((color_16bits >> 11) & 31), 5)),
      (Int32)(ExpandColorChannel((UInt16)((color_16bits >> 5) & 63), 6)), (Int32)(ExpandColorChannel((UInt16)(
      color_16bits & 31), 5)));
  }

  internal static SkinLibWrapper.EObjectType ToSkinObjectType(MapSkinObjectType _in)
  {
    switch (_in)
    {
      case MapSkinObjectType.Line:
        return SkinLibWrapper.EObjectType.OBJLINE;
      case MapSkinObjectType.Area:
        return SkinLibWrapper.EObjectType.OBJAREA;
      case MapSkinObjectType.Point:
        return SkinLibWrapper.EObjectType.OBJPOINT;
      case MapSkinObjectType.Label:
        return SkinLibWrapper.EObjectType.OBJLABEL;
      case MapSkinObjectType.POI:
        return SkinLibWrapper.EObjectType.OBJPOI;
      case MapSkinObjectType.Shield:
        return SkinLibWrapper.EObjectType.OBJSHIELD;
      default:
        return SkinLibWrapper.EObjectType.OBJPOINT;
    }
  }

  internal static List<Single> DashPatternFromBits(Int32 bin_pattern)
  {
    Int32 i0, pen_len0;
    Boolean seg0;
    List<Single> vSkipDashArray = new List<Single>();

    for (i0 = 31; (bin_pattern & -2147483648) == 0; bin_pattern *= 2)
    {
      --i0;
      if (i0 < 0)
        break;
    }
    seg0 = true;
    pen_len0 = 0;
    if (i0 >= 0)
    {
      do
      {
        if (seg0 == ((bin_pattern & -2147483648) != 0))
          ++pen_len0;
        else
        {
          vSkipDashArray.Add(pen_len0);
          pen_len0 = 1;
          seg0 = !seg0;
        }
        bin_pattern *= 2;
        --i0;
      }
      while (i0 >= 0);
      if (pen_len0 > 0)
        vSkipDashArray.Add(pen_len0);
    }
    return vSkipDashArray;
  }

  internal static unsafe SkinLibWrapper.SArea* InitSkinArea(SkinLibWrapper.SArea* _this)
  {
    fma(&_this->rgFill);
    fmb(&_this->bmFillPattern);
    return _this;
  }

  internal static unsafe SkinLibWrapper.SPoint* InitSkinPoint(SkinLibWrapper.SPoint* _this)
  {
    fmb(&_this->bmIcon);
    return _this;
  }

  internal static unsafe SkinLibWrapper.SLabel* InitSkinLabel(SkinLibWrapper.SLabel* _this)
  {
    fma(&_this->rgFill);
    fma(&_this->rgBorder);
    fmb(&_this->bmIcon);
    fmc(&_this->rtpBackground);
    return _this;
  }

  #region Specific functions

  internal static unsafe IteratorBaseVector* InitIteratorBaseVector(IteratorBaseVector* _this)
  {
    ResetIteratorBase((std._Iterator_base_aux*)_this);
    return _this;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CComBSTR* BstrCopyConstruct(ATL.CComBSTR* _this, ATL.CComBSTR* src)
  {
    UInt16* str0 = *((UInt16**)src);

    if (str0 == null)
      *((UInt16**)_this) = null;
    else
      *((UInt16**)_this) = SysAllocStringByteLen((SByte*)str0, SysStringByteLen(str0));
    if (str0 != null && *((UInt16**)_this) == null)
      Module1.ThrowIfFailed(-2147024882);
    return _this;
  }

  internal static unsafe UInt16* BstrCopy(ATL.CComBSTR* a)
  {
    UInt16* str0 = *((UInt16**)a);

    if (str0 == null)
      return null;
    return SysAllocStringByteLen((SByte*)str0, SysStringByteLen(str0));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean BstrIsEmpty(ATL.CComBSTR* _this)
  {
    return (*((UInt16**)_this) == null ? 1 : 0) != 0;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CComVariant* VariantCopyConstruct(ATL.CComVariant* _this, ATL.CComVariant* varSrc)
  {
    _this->vt = 0;
    Int32 hr = VariantCopy((tagVARIANT*)_this, (tagVARIANT*)varSrc);
    if (hr < 0)
    {
      _this->vt = 10;
      _this->scode = hr;
      Module1.ThrowIfFailed(hr);
    }
    return _this;
  }

  internal static unsafe Int32 VariantInternalCopy(ATL.CComVariant* a, tagVARIANT* pSrc)
  {
    return VariantCopy((tagVARIANT*)a, pSrc);
  }

  internal static unsafe void VariantInternalCopyChecked(ATL.CComVariant* a, tagVARIANT* pSrc)
  {
    Int32 hr = VariantCopy((tagVARIANT*)a, pSrc);
    if (hr < 0)
    {
      a->vt = 10;
      a->scode = hr;
      Module1.ThrowIfFailed(hr);
    }
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe ATL.CFileTimeSpan* FileTimeSpanCopyConstruct(ATL.CFileTimeSpan* _this, ATL.CFileTimeSpan* span)
  {
    *((Int64*)_this) = *((Int64*)span);
    return _this;
  }

  internal static Int32 _AfxInitManaged()
  {
    return 0;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe CArchive* ArchiveCopyConstruct(CArchive* _this, CArchive* arSrc)
  {
    euw(&_this->m_strFileName);
    return _this;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe CDumpContext* DumpContextCopyConstruct(CDumpContext* _this, CDumpContext* dcSrc)
  {
    return _this;
  }

  internal static unsafe CMapSession* GetMapSession(CRoutingSession* _this)
  {
    return _this->m_pSession;
  }

  internal static unsafe UInt32 GetEdgeData(SBaseEdge* _this)
  {
    return *((UInt32*)_this);
  }

  internal static unsafe UInt16 GetEdgeLength(SBaseEdge* _this)
  {
    return _this->len;
  }

  internal static unsafe Byte GetEdgeLastBytes(SBaseEdge* _this)
  {
    return _this->last_bytes;
  }

  internal static unsafe Byte GetEdgeSharpAngle(SBaseEdge* _this)
  {
    return _this->sharp_ang;
  }

  internal static unsafe Byte GetPackedSharpAngle(CPackedSegmentData* _this)
  {
    return _this->m_Data.sharp_ang;
  }

  internal static unsafe Byte GetPackedLastBytes(CPackedSegmentData* _this)
  {
    return _this->m_Data.last_bytes;
  }

  internal static unsafe UInt32 GetPackedData(CPackedSegmentData* _this)
  {
    return *((UInt32*)&_this->m_Data);
  }

  internal static unsafe UInt16 GetPackedLength(CPackedSegmentData* _this)
  {
    return _this->m_Data.len;
  }

  internal static unsafe void DestroySegment(CSegment* _this)
  {
  }

  internal static unsafe Byte GetSegmentSharpAngle(CSegment* seg)
  {
    return seg->m_Data.sharp_ang;
  }

  internal static unsafe Byte GetSegmentLastBytes(CSegment* seg)
  {
    return seg->m_Data.last_bytes;
  }

  internal static unsafe UInt32 GetSegmentData(CSegment* seg)
  {
    return *((UInt32*)&seg->m_Data);
  }

  internal static unsafe UInt16 GetSegmentLength(CSegment* seg)
  {
    return seg->m_Data.len;
  }

  internal static unsafe CRteConnection* InitRteConnection(CRteConnection* _this)
  {
    InitRouteBase((RouteBase*)_this);
    return _this;
  }

  internal static unsafe void DestroyRteConnection(CRteConnection* _this)
  {
    DestroyRouteBase((RouteBase*)_this);
  }

  internal static unsafe tag_GPOINT* GetAcceptedPoint(CAcceptedElement* _this)
  {
    return &_this->pnt;
  }

  internal static unsafe void DestroyRteConnectionElement(CRteConnectionElement* _this)
  {
  }

  internal static unsafe void DestroyCrossPointInfo(SCrossPntInfo* _this)
  {
  }

  internal static unsafe CAcceptedElement* GetStartPoint(CPathManager* _this)
  {
    return &_this->start_point;
  }

  internal static unsafe CAcceptedElement* GetFinishPoint(CPathManager* _this)
  {
    return &_this->finish_point;
  }

  internal static unsafe CIntermediatePointsContainer* InitIntermediatePoints(CIntermediatePointsContainer* _this)
  {
    InitPointsContainerBase((PointsContainerBase*)_this);
    return _this;
  }

  internal static unsafe void DestroyIntermediatePoints(CIntermediatePointsContainer* _this)
  {
    DestroyPointsContainerBase((PointsContainerBase*)_this);
  }

  internal static unsafe CConnectionOptions* GetConnectionOptions(CStartAndFinishGenerator* _this)
  {
    return _this->m_connection;
  }

  internal static unsafe CRteSessionClientOptsBase* AssignSessionClientOpts(CRteSessionClientOptsBase* _this, 
    CRteSessionClientOptsBase* b)
  {
    return _this;
  }

  internal static unsafe SByte* GetManeuverText(CManeuverPathElt* _this)
  {
    return _this->m_strBuf;
  }

  internal static unsafe Single GetRadianSize(CManeuverPathElt* _this)
  {
    return _this->m_fRadianSize;
  }

  internal static unsafe Single GetRadianRotationSize(CManeuverPathElt* _this)
  {
    return _this->m_fRadianRotationSize;
  }

  internal static unsafe LAYERRECT* GetIconRect(CManeuverPathElt* _this)
  {
    return &_this->m_rcIconEx;
  }

  internal static unsafe tag_GPOINT* GetIconPosition(CManeuverPathElt* _this)
  {
    return &_this->m_iconPosEx;
  }

  internal static unsafe MANEUVER_TYPE GetManeuverType(CManeuverPathElt* _this)
  {
    return _this->m_manType;
  }

  internal static unsafe UInt32 GetXOffsetIndex(CManeuverPathElt* _this)
  {
    return _this->m_uxOffsIndByPath;
  }

  internal static unsafe UInt32 GetYOffsetIndex(CManeuverPathElt* _this)
  {
    return _this->m_uyOffsIndByPath;
  }

  internal static unsafe UInt32 GetPathIndex(CManeuverPathElt* _this)
  {
    return _this->m_ulIndexByPath;
  }

  internal static unsafe UInt32 GetManeuversCount(CManeuversList* _this)
  {
    return _this->maneuversCount;
  }

  internal static unsafe void SetExplicatorOptions(CExplicator* _this, CExplicatorOptions* opts)
  {
    CExplicatorOptions* b0 = _this->options;
    b0->max_turn_angle = opts->max_turn_angle;
    b0->turns_count = opts->turns_count;
  }

  internal static unsafe CExplicatorOptions* AssignExplicatorOptions(CExplicatorOptions* _this, CExplicatorOptions* b)
  {
    _this->max_turn_angle = b->max_turn_angle;
    _this->turns_count = b->turns_count;
    return _this;
  }

  internal static ERoutingCalcResult ToRoutingCalcResult(ERoutingResult res)
  {
    switch (res)
    {
      case ERoutingResult.ERR_OK:
        return ERoutingCalcResult.ERCR_OK;
      case ERoutingResult.ERR_WAY_NOT_FOUND:
        return ERoutingCalcResult.ERCR_NO_PATH_FOUND;
      case ERoutingResult.ERR_INTERNAL_ERROR:
        return ERoutingCalcResult.ERCR_INTERNAL_ERROR;
      case ERoutingResult.ERR_BUILD_WAY_FAIL:
        return ERoutingCalcResult.ERCR_BUILD_PATH_FAIL;
      case ERoutingResult.ERR_OUT_OF_MEMORY_ERROR:
        return ERoutingCalcResult.ERCR_NOT_ENOUGH_MEM;
      case ERoutingResult.ERR_NO_STARTS:
        break;
      case ERoutingResult.ERR_USER_TERMINATE:
        return ERoutingCalcResult.ERCR_USER_TERMINATION;
      case ERoutingResult.ERR_ALL_IN_EXCLUDED_ZONE:
        break;
      case ERoutingResult.ERR_FIN_OR_START_IN_EXCLUDE_IMGS:
        return ERoutingCalcResult.ERCR_ST_FN_IN_DISJ_IMGS;
      case ERoutingResult.ERR_START_OR_FINISH_EXCLUDED:
        return ERoutingCalcResult.ERCR_ST_OR_FN_EXCLUDED;
      case ERoutingResult.ERR_METHOD_NOT_SUPPORTED:
        return ERoutingCalcResult.ERCR_RTE_METHOD_NOT_SUPPORTED;
    }
    return ERoutingCalcResult.ERCR_INTERNAL_ERROR;
  }

  internal static unsafe void* DeletePathManager(CPathManager* _this, UInt32 __flags)
  {
    fnu(_this);
    if ((__flags & 1) != 0)
      delete(_this);
    return _this;
  }

  internal static unsafe void* DeleteIntermediatePoints(CIntermediatePointsContainer* _this, UInt32 __flags)
  {
    DestroyPointsContainerBase((PointsContainerBase*)_this);
    if ((__flags & 1) != 0)
      delete(_this);
    return _this;
  }

  internal static unsafe void* DeleteRteConnection(CRteConnection* _this, UInt32 __flags)
  {
    DestroyRouteBase((RouteBase*)_this);
    if ((__flags & 1) != 0)
      delete(_this);
    return _this;
  }

  internal static unsafe UInt32 VectorSize(VectorImpl* _this)
  {
    return (UInt32)(_this->_Mylast - _this->_Myfirst);
  }

  internal static unsafe tag_GPOINT* VectorAt(VectorImpl* _this, UInt32 _Pos)
  {
    if (_Pos >= (UInt32)(_this->_Mylast - _this->_Myfirst))
      _invalid_parameter_noinfo();
    return _this->_Myfirst + _Pos;
  }

  internal static unsafe UInt32 VectorCapacity(VectorImpl* _this)
  {
    tag_GPOINT* _First0 = _this->_Myfirst;
    UInt32 _Ptrdiff0;
    if (_First0 == null)
      _Ptrdiff0 = 0;
    else
      _Ptrdiff0 = (UInt32)(_this->_Myend - _First0);
    return _Ptrdiff0;
  }

  internal static unsafe VectorIterator* VectorEnd(VectorImpl* _this, VectorIterator* _Ans)
  {
    tag_GPOINT* _Ptr0 = _this->_Mylast;
    _Ans->_Myaux = null;
    if (_this->_Myfirst > _Ptr0)
      _invalid_parameter_noinfo();
    _Ans->_Myaux = _this->_Myownedaux;
    _Ans->_Myptr = _Ptr0;
    return _Ans;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe Boolean VectorBuy(VectorImpl* _this, UInt32 _Capacity)
  {
    _this->_Myfirst = null;
    _this->_Mylast = null;
    _this->_Myend = null;
    if (_Capacity == 0)
      return false;
    if (268435455 < _Capacity)
      emz();
    tag_GPOINT* _Ptr0 = enc(&_this->_Alval, _Capacity);
    _this->_Myfirst = _Ptr0;
    _this->_Mylast = _Ptr0;
    _this->_Myend = _Ptr0 + _Capacity;
    return true;
  }

  internal static unsafe void VectorTidy(VectorImpl* _this)
  {
    tag_GPOINT* _Ptr0 = _this->_Myfirst;
    if (_Ptr0 != null)
      delete(_Ptr0);
    _this->_Myfirst = null;
    _this->_Mylast = null;
    _this->_Myend = null;
  }

  internal static unsafe AuxHolder* InitAuxHolder(AuxHolder* _this, Allocator* _Al)
  {
    void* ptr0 = @new(4);
    std._Aux_cont* _Ans0;
    try
    {
      if (ptr0 != null)
      {
        *((AuxHolder**)ptr0) = _this;
        _Ans0 = (std._Aux_cont*)ptr0;
      }
      else
        _Ans0 = null;
    }
    catch
    {
      delete(ptr0, ptr0);
      throw;
    }
    _this->_Myownedaux = _Ans0;
    return _this;
  }

  internal static unsafe void DestroyAuxHolderAlt(AuxHolderAlt* _this)
  {
    delete(_this->_Myownedaux);
  }

  internal static unsafe Allocator* InitAllocator(Allocator* _this)
  {
    return _this;
  }

  [System.Runtime.CompilerServices.SpecialName]
  internal static unsafe Allocator* InitAllocator(Allocator* _this, Allocator* b)
  {
    return _this;
  }

  internal static unsafe VectorIterator* VectorBegin(VectorImpl* _this, VectorIterator* _Ans)
  {
    tag_GPOINT* _Ptr0 = _this->_Myfirst;
    _Ans->_Myaux = null;
    if (_Ptr0 > _this->_Mylast)
      _invalid_parameter_noinfo();
    _Ans->_Myaux = _this->_Myownedaux;
    _Ans->_Myptr = _Ptr0;
    return _Ans;
  }

  internal static unsafe UInt32 VectorMaxSize(VectorImpl* _this)
  {
    return 268435455;
  }

  internal static unsafe void VectorDestroyRange(VectorImpl* _this, 
    tag_GPOINT* _First, tag_GPOINT* _Last)
  {
  }

  internal static unsafe AuxHolderAlt* InitAuxHolderAlt(AuxHolderAlt* _this, Allocator* _Al)
  {
    void* ptr0 = @new(4);
    std._Aux_cont* _Ans0;
    try
    {
      if (ptr0 != null)
      {
        *((AuxHolderAlt**)ptr0) = _this;
        _Ans0 = (std._Aux_cont*)ptr0;
      }
      else
        _Ans0 = null;
    }
    catch
    {
      delete(ptr0, ptr0);
      throw;
    }
    _this->_Myownedaux = _Ans0;
    return _this;
  }

  internal static unsafe void AllocatorDeallocate(Allocator* _this, tag_GPOINT* _Ptr, UInt32 __n)
  {
    delete(_Ptr);
  }

  internal static unsafe VectorIterator* InitVectorIterator(VectorIterator* _Ans, tag_GPOINT* _Ptr, 
    std._Container_base_aux* _Pvector)
  {
    _Ans->_Myaux = null;
    if (_Pvector == null || ((VectorImpl*)_Pvector)->_Myfirst > _Ptr ||
      _Ptr > ((VectorImpl*)_Pvector)->_Mylast)
      _invalid_parameter_noinfo();
    _Ans->_Myaux = _Pvector->_Myownedaux;
    _Ans->_Myptr = _Ptr;
    return _Ans;
  }

  internal static unsafe Int32 IteratorDifference(ConstVectorIterator* _this, 
    ConstVectorIterator* _Right)
  {
    if (_this->_Myaux == null || _this->_Myaux != _Right->_Myaux)
      _invalid_parameter_noinfo();
    return (Int32)(_this->_Myptr - _Right->_Myptr);
  }

  internal static unsafe UInt32 AllocatorMaxSize(Allocator* _this)
  {
    return 268435455;
  }

  internal static unsafe VectorIterator* IteratorAdvance(VectorIterator* _this, Int32 _Off)
  {
    enk((ConstVectorIterator*)_this, _Off);
    return _this;
  }

  internal static unsafe ConstVectorIterator* InitConstVectorIterator(ConstVectorIterator* _Ans, 
    tag_GPOINT* _Ptr, std._Container_base_aux* _Pvector)
  {
    _Ans->_Myaux = null;
    if (_Pvector == null || ((VectorImpl*)_Pvector)->_Myfirst > _Ptr ||
      _Ptr > ((VectorImpl*)_Pvector)->_Mylast)
      _invalid_parameter_noinfo();
    _Ans->_Myaux = _Pvector->_Myownedaux;
    _Ans->_Myptr = _Ptr;
    return _Ans;
  }

  internal static unsafe IteratorHolder* InitIteratorHolder(IteratorHolder* _this)
  {
    *((void**)_this) = null;
    return _this;
  }

  internal static unsafe RouteBase* InitRouteBase(RouteBase* _this)
  {
    _this->cmap_id = 0;
    _this->cmap_nickname = null;
    _this->cmap_layer_list_filename = null;
    _this->need_regen_layer_list_file = 10;
    return _this;
  }

  internal static unsafe void DestroyRouteBase(RouteBase* _this)
  {
    enz(_this);
  }

  internal static unsafe PointsContainerBase* InitPointsContainerBase(PointsContainerBase* _this)
  {
    _this->cmap_id = 0;
    _this->map_file_name = null;
    _this->uniq_info_str = null;
    _this->map_file_lock = 10;
    _this->from_zip = fcn(EMemoryType.ZH_MEM_FAST);
    return _this;
  }

  internal static unsafe void DestroyPointsContainerBase(PointsContainerBase* _this)
  {
    eoa(_this);
  }

  internal static unsafe void DestroyManeuverPathInfo(ManeuverPathInfo* _this)
  {
    eob(_this);
  }

  internal static unsafe SegmentsBase* InitSegmentsBase(SegmentsBase* _this)
  {
    _this->cmap_id = 0;
    _this->gdf_file_name = null;
    _this->gdf_file_lock = 10;
    return _this;
  }

  internal static unsafe void DestroySegmentsBase(SegmentsBase* _this)
  {
    eoc(_this);
  }

  internal static unsafe void DestroyRange(tag_GPOINT* _First, tag_GPOINT* _Last, Allocator* _Al)
  {
  }

  internal static unsafe AuxDeleter* InitAuxDeleter(AuxDeleter* _Ans, Allocator* b)
  {
    return _Ans;
  }

  internal static unsafe std._Nonscalar_ptr_iterator_tag GetIteratorCategory(tag_GPOINT** _First, 
    tag_GPOINT** _Last)
  {
    std._Nonscalar_ptr_iterator_tag _Ans = default(std._Nonscalar_ptr_iterator_tag);
    return _Ans;
  }

  internal static unsafe void DestroyRange(tag_GPOINT* _First, tag_GPOINT* _Last, Allocator* _Al, 
    std._Nonscalar_ptr_iterator_tag __unnamed003)
  {
  }
  #endregion
}
