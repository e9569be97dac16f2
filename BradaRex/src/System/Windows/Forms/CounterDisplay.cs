/*
 * Declares a callback that receives an unsigned 64-bit counter value.
 */
namespace System.Windows.Forms {
    public delegate void CounterValueHandler(ulong value);
}
