/*
 * Carries what a tick-mark paint handler needs: the Graphics to draw with, the track rectangle and
 * the tick positions, set once in the constructor and read-only after. Dispose only clears the
 * Graphics and list references without disposing the Graphics, so its creator still owns it;
 * afterwards both return null while TrackRect keeps its value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RalreRio {
    public class PaintTickEventArgs : IDisposable {
        
        private Graphics           _graphics;
        private Rectangle          _trackRect;
        /// <summary>
        /// Holds the caller's list itself, so later changes to that list show through TickPosList.
        /// </summary>
        private IList<float> _tickPosList;

        /// <summary> コンストラクタ 
        /// </summary> 
        public PaintTickEventArgs(Graphics g, Rectangle trackRect, IList<float> tickPosList) {
            _graphics = g;
            _trackRect = trackRect;
            _tickPosList = tickPosList;
        }

        /// <summary> 描画に使うGraphics
        /// </summary> 
        public Graphics Graphics {
            get { return _graphics; }
        }

        public Rectangle TrackRect {
            get { return _trackRect; }
        }

        /// <summary> 目盛線の座標のCollection 
        /// 座標：目盛線の左側を左端とした時の相対的な座標
        /// Walkの場合には、Y方向の座標となる
        /// </summary> 
        public IList<float> TickPosList {
            get { return _tickPosList; }
        }

        /// <summary> このイベントの本気で使うものを解放します。 
        /// </summary> 
        public virtual void Dispose() {
            _graphics = null;
            _tickPosList = null;
        }


    }//PaintTickEventArgs

}
