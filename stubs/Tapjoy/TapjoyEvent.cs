// Stand-in for the Tapjoy event (outside ad service): named as a type only.
public class TapjoyEvent
{
}
