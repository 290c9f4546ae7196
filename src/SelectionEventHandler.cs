/*
 * Declares the handler type for selection events carrying SelectionEventArgs.
 */
namespace Zalvanix.ZMC.Client
{
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
