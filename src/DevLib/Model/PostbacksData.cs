namespace DevLib.DynamicData
{
    /// <summary>
    /// What the offer installer reports its installs under.
    /// </summary>
    public class PostbacksData
    {
        public PostbacksData()
        {
        }

        public PostbacksData(Model.BundleConfig.BundleConfig config)
        {
            BundleId = config.BundleId;
        }

        public string BundleId { get; set; }
    }
}
