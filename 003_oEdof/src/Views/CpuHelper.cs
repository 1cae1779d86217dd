/*
 * Samples per-core CPU load: CPUHelper holds one performance counter per logical processor and
 * reads them in index order, and CpuState is a bindable name-and-value pair for one core.
 */
using Prism.Mvvm;
using System;
using System.Diagnostics;
using System.Management;
using System.Security.Permissions;

namespace oEdof.Views
{
    public class CpuState : BindableBase
    { 
        private string kenelName;//CPU 코어이름

        public string KenelName
        {
            get { return kenelName; }
            set { this.SetProperty(ref kenelName, value); }
        }

        private double kenelValue;//CPU 코어 사용량

        public double KenelValue
        {
            get { return kenelValue; }
            set { this.SetProperty(ref kenelValue, value); }
        }

        // 생성자
        public CpuState(string name, double val)
        {
            // Fields are set directly, so no change notification fires during construction.
            this.kenelName = name;
            this.kenelValue = val;
        }
    }

    public class CPUHelper
    {
        private PerformanceCounter[] counters;
        public CPUHelper()
        {
            counters = new PerformanceCounter[Environment.ProcessorCount];
            for (int i = 0; i < counters.Length; i++)
            {
            counters[i] = new PerformanceCounter("Processor", "% Processor Time", i.ToString());
            // A percentage counter's first NextValue returns 0, so this primes each counter.
            counters[i].NextValue(); // 초기화를 위해 한 번 호출
            }
        }

        public double[] GetCPUUsage()
        {
            double[] usage = new double[counters.Length];
            for (int i = 0; i < counters.Length; i++)
            {
                // Each value averages load since this counter's previous read, so call frequency
                // sets the sampling window.
                usage[i] = counters[i].NextValue();
            }
            return usage;
        }
    }
}
