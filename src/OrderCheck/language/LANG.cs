/*
 * Defines a class that holds a single settable langModel value and has an empty constructor.
 */
namespace OrderCheck.language
{
    public class lang
    {
        public langModel model { get; set; }

        public lang() { }


    }
}
