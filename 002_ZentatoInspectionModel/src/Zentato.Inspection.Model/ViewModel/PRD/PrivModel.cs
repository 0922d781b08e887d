/*
 * Holds an openId with a type and a status, all as plain strings.
 */
namespace Zentato.Inspection.Model.ViewModel.PRD
{
    public class PrivModel
    {
        public string openId { get; set; }
        public string type { get; set; }
        public string status { get; set; }
    }
}
