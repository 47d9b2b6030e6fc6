// Stands in for the sample shop's profile cart (the type of Profile.ShoppingCart and Profile.WishList; the code never
// names it), outside code: the members that CartList, CartBasket, CartBasket_Next, Comm_ShoppingCart and Global.asax call.
// Serializable, so that the profile keeps it in the database.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;

namespace PetShop.Model
{
    [Serializable]
    public class Cart
    {
        readonly List<CartItemInfo> items = new List<CartItemInfo>();

        public ICollection<CartItemInfo> CartItems { get { return items; } }

        CartItemInfo Find(string productId) { return items.Find(i => i.ProductId.ToString() == productId); }

        /// <summary>One more of the product: a new line (name, price and image from YX_Product) or quantity + 1.
        /// An id that is not a product is ignored.</summary>
        public void Add(string productId)
        {
            CartItemInfo item = Find(productId);
            int id;
            if (item != null) { item.Quantity++; return; }
            if (!int.TryParse(productId, out id)) return;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]))
            using (SqlCommand cmd = new SqlCommand("select YX_ProductName,YX_ProPrice,YX_Spic from YX_Product where YX_ID=@id", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                con.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                    if (dr.Read())
                        items.Add(new CartItemInfo { ProductId = id, Quantity = 1, ProductName = dr[0].ToString(), Price = Convert.ToDecimal(dr[1] is DBNull ? 0 : dr[1]), Image = dr[2].ToString() });
            }
        }

        /// <summary>Adds a line from another cart (quantities add up when the product is there already).</summary>
        public void Add(CartItemInfo item)
        {
            CartItemInfo mine = Find(item.ProductId.ToString());
            if (mine == null) items.Add(item); else mine.Quantity += item.Quantity;
        }

        public void Remove(string productId) { items.RemoveAll(i => i.ProductId.ToString() == productId); }

        public void Clear() { items.Clear(); }

        public void SetQuantity(string productId, int quantity)
        {
            CartItemInfo item = Find(productId);
            if (item != null) item.Quantity = quantity;
        }
    }
}
