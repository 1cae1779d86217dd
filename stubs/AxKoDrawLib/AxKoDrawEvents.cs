// Stand-in for the KoDraw ActiveX canvas: the event argument classes and handler delegates of AxKoDraw.
using System;

namespace AxKoDrawLib
{
    public class _DKoDrawEvents_OnAddCalcEntityEvent
    {
        public string sContent;
        public _DKoDrawEvents_OnAddCalcEntityEvent(string sContent) { this.sContent = sContent; }
    }
    public delegate void _DKoDrawEvents_OnAddCalcEntityEventHandler(object sender, _DKoDrawEvents_OnAddCalcEntityEvent e);

    public class _DKoDrawEvents_OnBeginCaptureEvent
    {
        public _DKoDrawEvents_OnBeginCaptureEvent() { }
    }
    public delegate void _DKoDrawEvents_OnBeginCaptureEventHandler(object sender, _DKoDrawEvents_OnBeginCaptureEvent e);

    public class _DKoDrawEvents_OnCalcEntityChangedEvent
    {
        public int nCalcIndex;
        public int nChangeType;
        public _DKoDrawEvents_OnCalcEntityChangedEvent(int nCalcIndex, int nChangeType) { this.nCalcIndex = nCalcIndex; this.nChangeType = nChangeType; }
    }
    public delegate void _DKoDrawEvents_OnCalcEntityChangedEventHandler(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e);

    public class _DKoDrawEvents_OnCalcResultEvent
    {
        public int type;
        public int result;
        public _DKoDrawEvents_OnCalcResultEvent(int type, int result) { this.type = type; this.result = result; }
    }
    public delegate void _DKoDrawEvents_OnCalcResultEventHandler(object sender, _DKoDrawEvents_OnCalcResultEvent e);

    public class _DKoDrawEvents_OnCanvasBeginRotateEvent
    {
        public int nFromAngle;
        public int nToAngle;
        public _DKoDrawEvents_OnCanvasBeginRotateEvent(int nFromAngle, int nToAngle) { this.nFromAngle = nFromAngle; this.nToAngle = nToAngle; }
    }
    public delegate void _DKoDrawEvents_OnCanvasBeginRotateEventHandler(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e);

    public class _DKoDrawEvents_OnCanvasMovingEvent
    {
        public int screen_length;
        public _DKoDrawEvents_OnCanvasMovingEvent(int screen_length) { this.screen_length = screen_length; }
    }
    public delegate void _DKoDrawEvents_OnCanvasMovingEventHandler(object sender, _DKoDrawEvents_OnCanvasMovingEvent e);

    public class _DKoDrawEvents_OnCanvasMoving2Event
    {
        public int nFromX;
        public int nFromY;
        public int nToX;
        public int nToY;
        public _DKoDrawEvents_OnCanvasMoving2Event(int nFromX, int nFromY, int nToX, int nToY) { this.nFromX = nFromX; this.nFromY = nFromY; this.nToX = nToX; this.nToY = nToY; }
    }
    public delegate void _DKoDrawEvents_OnCanvasMoving2EventHandler(object sender, _DKoDrawEvents_OnCanvasMoving2Event e);

    public class _DKoDrawEvents_OnCreateDemarcateEvent
    {
        public int screen_length;
        public _DKoDrawEvents_OnCreateDemarcateEvent(int screen_length) { this.screen_length = screen_length; }
    }
    public delegate void _DKoDrawEvents_OnCreateDemarcateEventHandler(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e);

    public class _DKoDrawEvents_OnFinishedCaptureEvent
    {
        public _DKoDrawEvents_OnFinishedCaptureEvent() { }
    }
    public delegate void _DKoDrawEvents_OnFinishedCaptureEventHandler(object sender, _DKoDrawEvents_OnFinishedCaptureEvent e);

    public class _DKoDrawEvents_OnLButtonDblClkEvent
    {
        public int x;
        public int y;
        public _DKoDrawEvents_OnLButtonDblClkEvent(int x, int y) { this.x = x; this.y = y; }
    }
    public delegate void _DKoDrawEvents_OnLButtonDblClkEventHandler(object sender, _DKoDrawEvents_OnLButtonDblClkEvent e);

    public class _DKoDrawEvents_OnLButtonDownEvent
    {
        public int x;
        public int y;
        public _DKoDrawEvents_OnLButtonDownEvent(int x, int y) { this.x = x; this.y = y; }
    }
    public delegate void _DKoDrawEvents_OnLButtonDownEventHandler(object sender, _DKoDrawEvents_OnLButtonDownEvent e);

    public class _DKoDrawEvents_OnRButtonUPEvent
    {
        public int x;
        public int y;
        public _DKoDrawEvents_OnRButtonUPEvent(int x, int y) { this.x = x; this.y = y; }
    }
    public delegate void _DKoDrawEvents_OnRButtonUPEventHandler(object sender, _DKoDrawEvents_OnRButtonUPEvent e);

    public class _DKoDrawEvents_OnShowTextEditEvent
    {
        public int bShow;
        public int bEdit;
        public int nEntityId;
        public string orgText;
        public int textColor;
        public int x;
        public int y;
        public int editX;
        public int editY;
        public _DKoDrawEvents_OnShowTextEditEvent(int bShow, int bEdit, int nEntityId, string orgText, int textColor, int x, int y, int editX, int editY) { this.bShow = bShow; this.bEdit = bEdit; this.nEntityId = nEntityId; this.orgText = orgText; this.textColor = textColor; this.x = x; this.y = y; this.editX = editX; this.editY = editY; }
    }
    public delegate void _DKoDrawEvents_OnShowTextEditEventHandler(object sender, _DKoDrawEvents_OnShowTextEditEvent e);

    public class _DKoDrawEvents_OnZoomChangedEvent
    {
        public int nZoom;
        public _DKoDrawEvents_OnZoomChangedEvent(int nZoom) { this.nZoom = nZoom; }
    }
    public delegate void _DKoDrawEvents_OnZoomChangedEventHandler(object sender, _DKoDrawEvents_OnZoomChangedEvent e);

    public class _DKoDrawEvents_OnZoomChanged2Event
    {
        public int nFromZoom;
        public int nToZoom;
        public _DKoDrawEvents_OnZoomChanged2Event(int nFromZoom, int nToZoom) { this.nFromZoom = nFromZoom; this.nToZoom = nToZoom; }
    }
    public delegate void _DKoDrawEvents_OnZoomChanged2EventHandler(object sender, _DKoDrawEvents_OnZoomChanged2Event e);

    public delegate void _DKoPAKoDrawEvents_KoPaATGSCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaDblClickCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaDrawingSelectChangeCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaMouseMoveCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaRClickCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaScreenSelectCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaSelectChangeCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPaToolChangeCOMTypeEventHandler(object sender, EventArgs e);
    public delegate void _DKoPAKoDrawEvents_KoPasetCursorCOMTypeEventHandler(object sender, EventArgs e);
}
