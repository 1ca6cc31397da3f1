/// <summary>
/// A power cube lottery ticket: balls[0] is the power ball (1..26), balls[1..5] the other numbers.
/// </summary>
public class APowerCubeTicket
{
    public int[] balls = new int[6];
    public int ticketUid;
    /// <summary>
    /// Day the ticket was bought, as PowerCubeData.GetCurTime gives it.
    /// </summary>
    public int ticketBuyTime;

    public APowerCubeTicket()
    {
    }
}
