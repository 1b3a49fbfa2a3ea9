namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// A JSON reply holding a value and a result: {"Data": data, "Result": result}, for example a
    /// message and whether the work succeeded.
    /// </summary>
    public class dn<T1, T2>
    {
        public dn(T1 data, T2 result)
        {
            Data = data;
            Result = result;
        }

        public T1 Data { get; set; }
        public T2 Result { get; set; }
    }
}
