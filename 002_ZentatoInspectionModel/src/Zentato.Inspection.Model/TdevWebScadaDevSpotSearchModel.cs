namespace Zentato.Inspection.Model
{
    public class TdevWebScadaDevSpotSearchModel:BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevCode { get; set; }
        /// <summary>
        /// The status filter is a string here, though the view model stores C_Status as a char.
        /// </summary>
        public string C_Status { get; set; }
    }
}
