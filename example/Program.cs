/// <summary>
/// Loads the scene to get the payment manager, then unloads it.
/// </summary>
public class Program
{
    public static void Main()
    {
        PaymentManager manager = Scene.Load();
        Scene.Unload(manager);
    }
}
