/*
 * Checks the change-notification rules of the batch state, its material rows and the MQTT flag,
 * mostly through the shared instances on RealTimeValue. Each test subscribes a recorder to a
 * source, changes properties (often by reflection), then compares the recorded property names with
 * the expected sequence. Batch state fires only on real changes, material rows and the MQTT flag
 * fire on every assignment, and Dispose resets only the per-order fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RubberMonitor.Common.PropertyUI;
using RubberMonitor.Common.SystemClass;
using Xunit;

namespace RubberMonitor.Tests
{
    /// <summary>
    /// 批次状态、物料行与 MQTT 状态的通知规则，经由 RealTimeValue 的共享实例
    /// </summary>
    public class PropertyMonitorTests
    {
        /// <summary>
        /// The returned list stays live because the handler keeps appending to it, so tests call
        /// Clear before each step they assert on.
        /// </summary>
        private static List<string> Record(INotifyPropertyChanged source)
        {
            var names = new List<string>();
            source.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        /// <summary>
        /// A value of the property's type that differs from the current one.
        /// </summary>
        private static object Other(object current, System.Type type)
        {
            // Only string, int, decimal and bool are handled; any other property type reaches the
            // bool cast and throws. For example "" becomes "x", 4 becomes 5, 12.5 becomes 14.0 and
            // true becomes false.
            if (type == typeof(string)) return (string)current + "x";
            if (type == typeof(int)) return (int)current + 1;
            if (type == typeof(decimal)) return (decimal)current + 1.5m;
            return !(bool)current;
        }

        [Fact]
        public void BatchState_RaisesOwnNameOnlyOnChange()
        {
            var batch = RealTimeValue.currentRubberNotify;
            var names = Record(batch);
            foreach (var p in typeof(CurrentRubberNotify).GetProperties())
            {
                // The new value is derived from the current value, so it differs even though
                // earlier tests have already changed the shared instance.
                var value = Other(p.GetValue(batch), p.PropertyType);
                names.Clear();
                p.SetValue(batch, value);
                Assert.Equal(new[] { p.Name }, names);
                Assert.Equal(value, p.GetValue(batch));

                // Assigning the same value again must raise nothing, which shows that the setter
                // compares before it notifies.
                names.Clear();
                p.SetValue(batch, value);
                Assert.Empty(names);
            }
        }

        [Fact]
        public void BatchState_DisposeResetsForNextOrderAndClearsMaterials()
        {
            var batch = RealTimeValue.currentRubberNotify;
            batch.WorkOrderNo = "WO1"; batch.FormulaNo = "F1"; batch.RubberBarcode = "R1"; batch.FormulaName = "N1";
            batch.Batch = 5; batch.CurrentRubberBatch = 2; batch.CurrentRubberSection = 3; batch.CurrentRubberMaxSection = 4;
            batch.isMiddleDischarge = batch.isSuction = batch.isDischarge = true;
            batch.RubberWindowOpen = true; batch.FinishBatch = 7; batch.ScaleValue = 12.5m;
            batch.RubberLaser = batch.DeliverRubberLaser = true;
            // The list instance is captured after a row is added, so the test can show that
            // Dispose empties this same list and does not replace it.
            batch.listRubberMaterialNotifys.Add(new MaterialNotify { MaterialNo = "M1" });
            var list = batch.listRubberMaterialNotifys;
            var names = Record(batch);

            batch.Dispose();

            Assert.Equal("", batch.WorkOrderNo);
            Assert.Equal("", batch.FormulaNo);
            Assert.Equal("", batch.RubberBarcode);
            Assert.Equal("", batch.FormulaName);
            Assert.Equal(0, batch.Batch);
            Assert.Equal(0, batch.CurrentRubberBatch);
            Assert.Equal(0, batch.CurrentRubberSection);
            Assert.Equal(0, batch.CurrentRubberMaxSection);
            Assert.False(batch.isMiddleDischarge || batch.isSuction || batch.isDischarge);
            Assert.Same(list, batch.listRubberMaterialNotifys);
            Assert.Empty(batch.listRubberMaterialNotifys);
            // 保留的字段
            Assert.True(batch.RubberWindowOpen);
            Assert.Equal(7, batch.FinishBatch);
            Assert.Equal(12.5m, batch.ScaleValue);
            Assert.True(batch.RubberLaser && batch.DeliverRubberLaser);
            // The expected order is exact: FormulaName comes last, and clearing the material list
            // adds no name here.
            Assert.Equal(new[] { "WorkOrderNo", "FormulaNo", "RubberBarcode", "Batch", "CurrentRubberBatch",
                "CurrentRubberSection", "CurrentRubberMaxSection", "isMiddleDischarge", "isSuction", "isDischarge",
                "FormulaName" }, names);
        }

        [Fact]
        public void MaterialRow_RaisesOwnNameOnEverySet()
        {
            var row = new MaterialNotify();
            RealTimeValue.currentRubberNotify.listRubberMaterialNotifys.Add(row);
            var names = Record(row);
            foreach (var p in typeof(MaterialNotify).GetProperties())
            {
                var value = Other(p.GetValue(row), p.PropertyType);
                names.Clear();
                p.SetValue(row, value);
                // Setting the same value twice must record the name twice, because material rows
                // notify on every set.
                p.SetValue(row, value);
                Assert.Equal(new[] { p.Name, p.Name }, names);
                Assert.Equal(value, p.GetValue(row));
            }
        }

        [Fact]
        public void MQTTState_RaisesOnEveryAssignment()
        {
            var mqtt = RealTimeValue.mQTTStateNotify;
            var names = Record(mqtt);
            mqtt.MQTTState = true;
            // The repeated true still raises, so observers see every MQTT state assignment, not
            // just changes.
            mqtt.MQTTState = true;
            mqtt.MQTTState = false;
            Assert.Equal(new[] { "MQTTState", "MQTTState", "MQTTState" }, names);
            Assert.False(mqtt.MQTTState);
        }
    }
}
