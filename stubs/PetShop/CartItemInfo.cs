// Stands in for the cart model of the sample shop the site borrowed its cart from (PetShop.Model.CartItemInfo),
// outside code: the members that CartList, CartBasket, CartBasket_Next, Comm_ShoppingCart and Global.asax use.
using System;

namespace PetShop.Model
{
    /// <summary>One product line of a cart.</summary>
    [Serializable]
    public class CartItemInfo
    {
        public int ProductId, Quantity, NeedIntegral;
        public string ProductName, Image;
        public decimal Price;
    }
}
