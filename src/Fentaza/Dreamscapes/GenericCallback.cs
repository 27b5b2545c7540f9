namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Reports the end of an asynchronous job: whether it succeeded, and the error message when
    /// it did not.
    /// </summary>
    public delegate void GenericCallback(bool isSuccess, string errorMessage);
}
