/// <summary>The garage's shop window.</summary>
public class Shop : GameWindowInterface
{
}
