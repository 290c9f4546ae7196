namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// Lets the network view start DALI-group editing on the open floor plan.
    /// </summary>
    public interface IDaliGpEditService
    {
        bool Available();
        void EditDaliGroup(string module, string fb);
    }
}
