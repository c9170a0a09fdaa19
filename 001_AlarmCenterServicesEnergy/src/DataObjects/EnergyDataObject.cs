/*
 * Holds one measured value as a double, which reads 0.0 until it is set.
 */
namespace AlarmCenter.Services.Energy.DataObjects
{
    public class EnergyDataObject
    {
        double val;
        /// <summary>
        /// 测量值
        /// </summary>
        public double Value
        {
            get { return val; }
            set { val = value; }
        }
    }
}
