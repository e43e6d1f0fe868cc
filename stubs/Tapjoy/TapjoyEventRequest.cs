// Stand-in for the Tapjoy event request (outside ad service): named as a type only.
public class TapjoyEventRequest
{
}
