/*
 * Base view model that can create its own view: given a type, it creates an instance from that
 * type's assembly by full name and sets the control's DataContext to itself.
 */
using Prism.Mvvm;
using System;
using System.Windows.Controls;

namespace oEdof.ViewModels
{
    public class ViewModelbase: BindableBase
    {
        public ViewModelbase(Type type = null)
        {
            GetControlView(type);
        }

        public UserControl UC
        {
            get;set;
        }
        /// <summary>
        /// When t is null, UC stays null. When the created object is not a UserControl, the cast
        /// gives null and setting DataContext throws.
        /// </summary>
        public virtual void GetControlView(System.Type t)
        {
            if (t != null)
            {
                // 使用反射机制实例化用户控件
                UC = t.Assembly.CreateInstance(t.FullName) as UserControl;
                // 绑定ViewModel
                UC.DataContext = this;
            }
        }

    }
}
