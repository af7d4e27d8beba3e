/// <summary>
/// One inbox message: a gift of gold (type 1) or diamonds, its dates as text, and its text.
/// </summary>
public class MessageViewObject
{
    public string id;
    public int type;
    public int gold;
    public string created_date;
    public string expired_date;
    public string message;
}
