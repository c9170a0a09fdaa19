/*
 * A named entity with a string ParentID, inheriting AggregateRoot's id equality.
 */
namespace AlarmCenter.Services.Energy.Models
{
    public class Area : AggregateRoot
    {
        public string Name { get; set; }
        public string ParentID { get; set; }
    }
}
