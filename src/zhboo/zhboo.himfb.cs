/*
 * Untyped storage of values by string name through GetValue and SetValue.
 */
namespace zhboo
{
    internal interface IPropertyBag
    {
        object GetValue(string name);
        void SetValue(string name, object value);
    }
}
