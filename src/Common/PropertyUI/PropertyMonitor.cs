/*
 * Holds the live state of rubber weighing as observable objects that WPF bindings can watch.
 * CurrentRubberNotify keeps one work order's identifiers, batch counters, scale reading and signal
 * flags. Its setters raise PropertyChanged only when the stored value really changes, and its
 * public collection of MaterialNotify rows lists the materials being weighed. MaterialNotify and
 * MQTTStateNotify raise PropertyChanged on every assignment, even when the value is the same.
 * Dispose on CurrentRubberNotify resets most fields through the same setters, so listeners see the
 * reset as ordinary change notifications, and it also empties the material list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RubberMonitor.Common.PropertyUI
{
    /// <summary>
    /// Implements IDisposable only to reset its state: Dispose releases nothing and the instance
    /// stays usable afterwards, so the same object can take the next order's values.
    /// </summary>
    public class CurrentRubberNotify : INotifyPropertyChanged, System.IDisposable
    {

        private bool _RubberWindowOpen = false;
        /// <summary>
        /// The string fields start as null, so the first assignment of any string, even the empty
        /// string written by Dispose, counts as a change and raises a notification.
        /// </summary>
        private string _WorkOrderNo;
        private string _FormulaNo;
        private string _RubberBarcode;
        private int _Batch;
        private int _FinishBatch;
        private int _CurrentRubberBatch;
        private int _CurrentRubberSection;
        private int _CurrentRubberMaxSection;

        private decimal _ScaleValue = 0;
        private bool _RubberLaser = false;
        private bool _DeliverRubberLaser = false;
        private bool _isMiddleDischarge = false;
       
        private bool _isSuction = false;
        private bool _isDischarge = false;
        private string _FormulaName;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A public field rather than a property, so replacing the reference would notify nobody;
        /// listeners follow CollectionChanged on this one instance, which Dispose clears instead of
        /// replacing.
        /// </summary>
        public ObservableCollection<MaterialNotify> listRubberMaterialNotifys = new ObservableCollection<MaterialNotify>();

        private void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null until the first handler subscribes, so without this check a
            // change on an unobserved instance would throw NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 当前工单条码
        /// </summary>
        public string WorkOrderNo
        {
            get
            {
                return _WorkOrderNo;
            }
            set
            {
                // String != compares contents, so assigning an equal string from another source
                // raises nothing, while null and the empty string count as different values.
                if (_WorkOrderNo != value)
                {
                    _WorkOrderNo = value;
                    OnPropertyChanged("WorkOrderNo");
                }
            }
        }

        /// <summary>
        /// 当前配方条码
        /// </summary>
        public string FormulaNo
        {
            get
            {
                return _FormulaNo;
            }
            set
            {
                if (_FormulaNo != value)
                {
                    _FormulaNo = value;
                    OnPropertyChanged("FormulaNo");
                }
            }
        }

        /// <summary>
        /// 胶件条码
        /// </summary>
        public string RubberBarcode
        {
            get
            {
                return _RubberBarcode;
            }
            set
            {
                if (_RubberBarcode != value)
                {
                    _RubberBarcode = value;
                    OnPropertyChanged("RubberBarcode");
                }
            }
        }
        /// <summary>
        /// 胶件打开窗口
        /// </summary>
        public bool RubberWindowOpen
        {
            get
            {
                return _RubberWindowOpen;
            }
            set
            {
                if (_RubberWindowOpen != value)
                {
                    _RubberWindowOpen = value;
                    OnPropertyChanged("RubberWindowOpen");
                }
            }
        }

        /// <summary>
        /// 工单计划批次
        /// </summary>
        public int Batch
        {
            get
            {
                return _Batch;
            }
            set
            {
                // No check ties Batch to FinishBatch or CurrentRubberBatch, and no range is
                // enforced; each counter is stored and announced on its own.
                if (_Batch != value)
                {
                    _Batch = value;
                    OnPropertyChanged("Batch");
                }
            }
        }

        /// <summary>
        /// 工单已完成批次
        /// </summary>
        public int FinishBatch
        {
            get
            {
                return _FinishBatch;
            }
            set
            {
                if (_FinishBatch != value)
                {
                    _FinishBatch = value;
                    OnPropertyChanged("FinishBatch");
                }
            }
        }

        /// <summary>
        /// 密炼机当前配方正在出的批次
        /// </summary>
        public int CurrentRubberBatch
        {
            get
            {
                return _CurrentRubberBatch;
            }
            set
            {
                if (_CurrentRubberBatch != value)
                {
                    _CurrentRubberBatch = value;
                    OnPropertyChanged("CurrentRubberBatch");
                }
            }
        }

        /// <summary>
        /// 当前配方正在出的排
        /// </summary>
        public int CurrentRubberSection
        {
            get
            {
                return _CurrentRubberSection;
            }
            set
            {
                if (_CurrentRubberSection != value)
                {
                    _CurrentRubberSection = value;
                    OnPropertyChanged("CurrentRubberSection");
                }
            }

        }
        /// <summary>
        /// 当前配方正在出的段
        /// </summary>
        public int CurrentRubberMaxSection
        {
            get
            {
                return _CurrentRubberMaxSection;
            }
            set
            {
                if (_CurrentRubberMaxSection != value)
                {
                    _CurrentRubberMaxSection = value;
                    OnPropertyChanged("CurrentRubberMaxSection");
                }
            }

        }

        /// <summary>
        /// 当前称量值
        /// </summary>
        public decimal ScaleValue
        {
            get
            {
                return _ScaleValue;
            }
            set
            {
                // Decimal equality ignores scale: with 1.0 stored, assigning 1.00 compares equal,
                // so no event is raised and the stored value keeps its old form 1.0.
                if (_ScaleValue != value)
                {
                    _ScaleValue = value;
                    OnPropertyChanged("ScaleValue");
                }

            }
        }

        /// <summary>
        /// 胶料称光电信号
        /// </summary>
        public bool RubberLaser
        {
            get
            {
                return _RubberLaser;
            }
            set
            {
                // Flags notify only on a real change: writing true twice in a row raises one
                // event, on the false-to-true step.
                if (_RubberLaser != value)
                {
                    _RubberLaser = value;
                    OnPropertyChanged("RubberLaser");
                }

            }
        }

        /// <summary>
        /// 胶料传送光电信号
        /// </summary>
        public bool DeliverRubberLaser
        {
            get
            {
                return _DeliverRubberLaser;
            }
            set
            {
                if (_DeliverRubberLaser != value)
                {
                    _DeliverRubberLaser = value;
                    OnPropertyChanged("DeliverRubberLaser");
                }

            }
        }
        public bool isMiddleDischarge
        {
            get
            {
                return _isMiddleDischarge;
            }
            set
            {
                if (_isMiddleDischarge != value)
                {
                    _isMiddleDischarge = value;
                    OnPropertyChanged("isMiddleDischarge");
                }
            }
        }
        
        /// <summary>
        /// 当前配方名称
        /// </summary>
        public string FormulaName
        {
            get
            {
                return _FormulaName;
            }
            set
            {
                if (_FormulaName != value)
                {
                    _FormulaName = value;
                    OnPropertyChanged("FormulaName");
                }
            }
        }

        public bool isSuction
        {
            get
            {
                return _isSuction;
            }
            set
            {
                if (_isSuction != value)
                {
                    _isSuction = value;
                    OnPropertyChanged("isSuction");
                }
            }
        }
        public bool isDischarge
        {
            get
            {
                return _isDischarge;
            }
            set
            {
                if (_isDischarge != value)
                {
                    _isDischarge = value;
                    OnPropertyChanged("isDischarge");
                }
            }
        }
        /// <summary>
        /// Each reset goes through its setter, so an event is raised only for fields whose value
        /// differs. FinishBatch, ScaleValue, RubberLaser, DeliverRubberLaser and RubberWindowOpen
        /// are not reset and keep their last values.
        /// </summary>
        public void Dispose()
        {
            WorkOrderNo = "";
            FormulaNo = "";
            RubberBarcode = "";
            Batch = 0;

            CurrentRubberBatch = 0;
            CurrentRubberSection = 0;
            CurrentRubberMaxSection = 0;
            isMiddleDischarge = false;
            isSuction = false;
            isDischarge = false;
            FormulaName = "";
            // Clear raises a single CollectionChanged of kind Reset for the list's observers, not
            // one removal per item.
            listRubberMaterialNotifys.Clear();
        }
    }

    /// <summary>
    /// Unlike CurrentRubberNotify, these setters do not compare first: every assignment raises
    /// PropertyChanged, even with an unchanged value, and bound views refresh each time.
    /// </summary>
    public class MaterialNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 物料类型
        /// </summary>
        private string _MaterialNo = "";
        public string MaterialNo
        {
            get { return _MaterialNo; }
            set
            {
                _MaterialNo = value;
                OnPropertyChanged("MaterialNo");
            }
        }

        /// <summary>
        /// 计划重量
        /// </summary>
        private string _PlanValue = "";
        /// <summary>
        /// Planned and actual weights are kept as text, so nothing here parses, compares or formats
        /// them; views show whatever string the writer stored.
        /// </summary>
        public string PlanValue
        {
            get { return _PlanValue; }
            set
            {
                _PlanValue = value;
                OnPropertyChanged("PlanValue");
            }
        }

        /// <summary>
        /// 实际值
        /// </summary>
        private string _ActualValue = "";
        public string ActualValue
        {
            get { return _ActualValue; }
            set
            {
                _ActualValue = value;
                OnPropertyChanged("ActualValue");
            }
        }

        /// <summary>
        /// 称量状态
        /// 0:默认颜色;
        /// 1:正在称量; 2,称量完成; 3,实际>计划
        /// </summary>
        private int _MeteringState = 0;
        public int MeteringState
        {
            get { return _MeteringState; }
            set
            {
                // Any int is accepted; a value outside the states listed above is stored and
                // announced like the others.
                _MeteringState = value;
                OnPropertyChanged("MeteringState");
            }
        }

        /// <summary>
        /// 物料名称
        /// </summary>
        private string _MaterialName = "";
        public string MaterialName
        {
            get { return _MaterialName; }
            set
            {
                _MaterialName = value;
                OnPropertyChanged("MaterialName");
            }
        }
        /// <summary>
        /// 秤号
        /// </summary>
        public int _ScaleNo = 0;
        /// <summary>
        /// The backing field _ScaleNo is public, so code that writes it directly changes the value
        /// without raising PropertyChanged; only this setter notifies.
        /// </summary>
        public int ScaleNo
        {
            get { return _ScaleNo; }
            set
            {
                _ScaleNo = value;
                OnPropertyChanged("ScaleNo");
            }
        }

        /// <summary>
        /// 加料段
        /// </summary>
        public int _FeedingStep = 0;
        /// <summary>
        /// As with ScaleNo, writing the public _FeedingStep field skips the notification.
        /// </summary>
        public int FeedingStep
        {
            get { return _FeedingStep; }
            set
            {
                _FeedingStep = value;
                OnPropertyChanged("FeedingStep");
            }
        }
        /// <summary>
        /// 条码
        /// </summary>
        public string _Barcode = string.Empty;
        /// <summary>
        /// As with ScaleNo, writing the public _Barcode field skips the notification.
        /// </summary>
        public string Barcode
        {
            get { return _Barcode; }
            set
            {
                _Barcode = value;
                OnPropertyChanged("Barcode");
            }
        }
    }

    /// <summary>
    /// MQTT 通信状态
    /// </summary>
    public class MQTTStateNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool _MQTTState = false;
        /// <summary>
        /// Raises on every write, so assigning the same connection flag again still notifies
        /// listeners.
        /// </summary>
        public bool MQTTState
        {
            get
            {
                return _MQTTState;
            }
            set
            {
                _MQTTState = value;
                OnPropertyChanged("MQTTState");
            }
        }
    }
}
