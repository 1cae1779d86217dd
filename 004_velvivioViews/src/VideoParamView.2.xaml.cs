/*
 * Exposes per-core CPU usage and summed 3D GPU utilization as bindable properties, and makes the
 * control its own DataContext so its XAML can bind to them directly. CPU readings from CPUHelper
 * are rebuilt into an observable collection on the application dispatcher. GPU readings come from
 * Windows "GPU Engine" performance counters, each read twice one second apart and then summed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Diagnostics;
using System.Collections.ObjectModel;
using oEdof.Views;

namespace velvivio.Views
{
    /// <summary>
    /// VideoParamView.xaml的交互逻辑
    /// </summary>
    public partial class VideoParamView : UserControl, INotifyPropertyChanged
    {
        private CPUHelper cpuhelper = new CPUHelper();
        private ObservableCollection<CpuState> cpuKernels = new ObservableCollection<CpuState>();
        public ObservableCollection<CpuState> CpuKernels
        {
            get { return cpuKernels; }
            set { cpuKernels = value; Notify("CpuKernels"); }
        }
        private float gpuUsage = 0f;
        public float GpuUsage
        {
            get { return gpuUsage; }
            set { gpuUsage = value; Notify("GpuUsage"); }
        }

        public VideoParamView()
        {
            InitializeComponent();
            // Bindings resolve CpuKernels and GpuUsage on this control, and Notify raises
            // PropertyChanged so they refresh.
            this.DataContext = this;
            this.Loaded += VideoParamView_Loaded;
        }


        void VideoParamView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        private void UpdateCpuUsage()
        {
            // Runs on the UI dispatcher because the bound ObservableCollection must be changed on
            // its owning thread; Invoke blocks the caller until the update finishes.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                int kernelsID = 1;
                // Clearing first means each call replaces all entries rather than appending to
                // them.
                CpuKernels.Clear();
                double[] cpuUsages = cpuhelper.GetCPUUsage();
                foreach (var usage in cpuUsages)
                {
                    // Labels are numbered from 1, so four readings produce entries _1 to _4.
                    CpuKernels.Add(new CpuState(string.Format("Cpu核心_{0}:  ", kernelsID), usage));
                    kernelsID += 1;
                }
            });
        }

        private void UpdateGpuUsage()
        {
            // Any exception, such as a missing counter category, is swallowed, and GpuUsage then
            // keeps its previous value.
            try
            {
                List<PerformanceCounter> gpuCounters = this.GetGPUCounters();
                GpuUsage = this.GetGPUUsage(gpuCounters);
            }
            catch
            {
            }
           
        }

        public List<PerformanceCounter> GetGPUCounters()
        {
            PerformanceCounterCategory category = new PerformanceCounterCategory("GPU Engine");

            string[] instances = category.GetInstanceNames();

            // Keeps only the "Utilization Percentage" counter of each instance whose name ends in
            // engtype_3D.
            List<PerformanceCounter> counters = instances
                .Where(counterName => counterName.EndsWith("engtype_3D"))
                .SelectMany(counterName => category.GetCounters(counterName))
                .Where(counter => counter.CounterName.Equals("Utilization Percentage"))
                .ToList();

            return counters;
        }
        public float GetGPUUsage(List<PerformanceCounter> gpuCounters)
        {
            // The first NextValue only sets a baseline; the call after the one-second sleep gives
            // each engine's usage over that second, which is then summed, e.g. 12.5 + 30 = 42.5.
            gpuCounters.ForEach(x => x.NextValue());

            System.Threading.Thread.Sleep(1000);  // 获取gpu使用要等待一段时间
            return gpuCounters.Sum(x => x.NextValue());
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void Notify(string attrName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(attrName));
        }
    }
}
