/*
 * Plain data holder for a user record: five settable properties, no behavior or validation.
 */
namespace GALRONOR.DBAccess
{
    public class User
    {
        public int id { get; set; }
        public string name { get; set; }
        public int age { get; set; }
        public string address { get; set; }
        public double salary { get; set; }
    }
}
