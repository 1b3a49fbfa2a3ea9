/*
 * Status values used by BaseResponse and PackageUploadResponse.
 */
namespace NDF.Service.Shared
{
    /// <summary>
    /// The implicit values are 0, 1 and 2 in order, so reordering the members changes the numbers.
    /// </summary>
    public enum ResultCodes
    {
        Success,
        Warning,
        Error
    }
}
