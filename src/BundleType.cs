public enum BundleType
{
    Assets
}
