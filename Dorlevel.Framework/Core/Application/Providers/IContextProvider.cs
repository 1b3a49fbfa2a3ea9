namespace Dorlevel.Framework.Core.Application.Providers
{
    /// <summary>
    /// Keeps values for the current context (a web request, a thread...) under string keys.
    /// </summary>
    public interface IContextProvider
    {
        T Get<T>(string key);

        void Set(string key, object value);
    }
}
