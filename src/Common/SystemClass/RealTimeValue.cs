/*
 * Shares one process-wide instance of each state object through static fields.
 */
using RubberMonitor.Common.PropertyUI;

namespace RubberMonitor.Common.SystemClass
{
	public class RealTimeValue
	{
        public static MQTTStateNotify mQTTStateNotify = new MQTTStateNotify();
        public static CurrentRubberNotify currentRubberNotify = new CurrentRubberNotify();
    }
}
