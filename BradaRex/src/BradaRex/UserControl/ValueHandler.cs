/*
 * Declares a callback that receives a single decimal value.
 */
namespace BradaRex.UserControl {
    public delegate void ValueHandler(decimal value);
}
