/// <summary>
/// Holder for four public strings (card, date, local and type), each set by the constructor.
/// </summary>
public class MovimentsObject
{
    public string Card;
    public string Date;
    public string Local;
    public string Type;

    public MovimentsObject(string card, string date, string local, string type)
    {
        Card = card;
        Date = date;
        Local = local;
        Type = type;
    }
}
