/*
 * Toggle button type that adds nothing to ToggleButton's own behaviour.
 */
namespace ServiceControl.Controls
{
    public class ConnectButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}
