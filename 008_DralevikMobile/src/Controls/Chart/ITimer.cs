using System;

namespace Dralevik.Mobile.Controls.Chart
{
    /// <summary>
    /// Timer abstraction for charts: Start takes an interval and a step callback that returns a
    /// bool.
    /// </summary>
    public interface ITimer
    {
        void Start(TimeSpan interval, Func<bool> step);
    }
}
