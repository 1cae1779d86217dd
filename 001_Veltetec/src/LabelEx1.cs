namespace Veltetec
{
    /// <summary>
    /// Label扩展，增加 锁定标记和选中状态
    /// </summary>
    public class LabelEx1 : System.Windows.Forms.Label
    {
        /// <summary>
        /// 锁定标记
        /// </summary>
        private bool lockedFlag = false;

        /// <summary>
        /// 选中状态
        /// </summary>
        private bool selected = false;

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (lockedFlag)
            {
                e.Graphics.DrawArc(new System.Drawing.Pen(System.Drawing.Color.Red), new System.Drawing.Rectangle(1, 0, 5, 5), 180, 180);
                e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Red), new System.Drawing.Rectangle(0, 3, 7, 4));
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// 获取或设置当前控件是否显示锁定标记状态
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置当前控件是否显示锁定标记状态")]
        public bool LockedFlag
        {
            get { return this.lockedFlag; }
            set
            {
                this.lockedFlag = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置当前控件是否处于选中状态
        /// </summary>
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.Description("获取或设置当前控件是否处于选中状态")]
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
                if (this.selected)
                {
                    this.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    this.ForeColor = System.Drawing.Color.White;
                }
                this.Invalidate();
            }
        }
    }
}
