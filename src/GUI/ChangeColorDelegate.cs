/*
 * Signature for handlers that receive a colour picker's newly chosen colour.
 */
namespace _wellaNex.GUI
{
    public delegate void ChangeColorDelegate(object sender, ChangeColorEventArgs e);
}
