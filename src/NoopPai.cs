/// <summary>
/// One hand split into three rows of 3, 5 and 5 cards.
/// </summary>
public class NoopPai
{
    public int[] tdpai = new int[3];     //头道牌
    public int[] zdpai = new int[5];     //中道牌
    public int[] wdpai = new int[5];     //尾道牌

    public PaiType tdpaitype;     //头道牌
    public PaiType zdpaitype;     //中道牌
    public PaiType wdpaitype;     //尾道牌
}
