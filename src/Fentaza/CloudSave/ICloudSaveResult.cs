namespace Fentaza.CloudSave
{
    /// <summary>
    /// The answer to a cloud save call: whether it succeeded, and the error message when not.
    /// </summary>
    public interface ICloudSaveResult<T>
    {
        bool IsSuccess { get; }

        string ErrorMessage { get; }
    }
}
