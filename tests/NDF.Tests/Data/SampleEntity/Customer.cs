/*
 * Entity type that the sample package's load test expects to find listed.
 */
namespace SampleEntity
{
    public class Customer
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
