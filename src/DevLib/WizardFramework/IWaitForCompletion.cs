namespace DevLib.WizardFramework
{
    /// <summary>
    /// A page whose background work the program waits for after the wizard closes.
    /// </summary>
    public interface IWaitForCompletion
    {
        void WaitForCompletion();
    }
}
