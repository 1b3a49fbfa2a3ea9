namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// A JSON reply holding one value: {"Data": value}.
    /// </summary>
    public class gk<T>
    {
        public gk(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
