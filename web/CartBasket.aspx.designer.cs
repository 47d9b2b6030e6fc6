using PetShop.Model;

public partial class CartBasket
{
    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
}
