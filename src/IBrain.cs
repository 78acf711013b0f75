using System.Collections.Generic;

public interface IBrain
{
    Card ChooseCard(List<Card> hand);
}
