// Stand-in for LitJson's LitJson.Extension namespace, which PaymentManager imports; nothing in it is used.
namespace LitJson.Extension
{
    internal class JsonExtension
    {
    }
}
