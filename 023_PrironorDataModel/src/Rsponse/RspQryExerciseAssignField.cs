/*
 * Holds one exercise-assignment row as plain settable properties with no behaviour.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One exercise assignment row, from the exercise-assignment query.
    /// </summary>
    public class RspQryExerciseAssignField
    {
        public string AccountID { get; set; }
        public double DeliveryVolume { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        /// <summary>
        /// Balances, prices and volumes are all doubles and read 0 when unset; OptionsType and
        /// PositionType are single chars.
        /// </summary>
        public double ExerciseFrozenBalance { get; set; }
        public double ExercisePrice { get; set; }
        public double ExerciseVolume { get; set; }
        public string InstrumentID { get; set; }
        public char OptionsType { get; set; }
        public char PositionType { get; set; }
        public int RequestID { get; set; }
        public double SettlementBalance { get; set; }
        public string UnderlyingInstrID { get; set; }
    }
}
