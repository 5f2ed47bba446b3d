namespace vsoftware_comman_api
{
    /// <summary>The product information the licence check reads: its title and its help link.</summary>
    public class Product
    {
        public string pd_title { get; set; }
        public string pd_helpurl { get; set; }
    }
}
