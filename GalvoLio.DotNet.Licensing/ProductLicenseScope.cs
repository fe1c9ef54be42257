namespace GalvoLio.DotNet.Licensing
{
    /// <summary>
    /// Scope a licence is meant for: User for an individual user, Application for multiple
    /// accounts.
    /// </summary>
    public enum ProductLicenseScope
    {
        /// <summary>
        /// 個別ユーザー向け
        /// </summary>
        User,

        /// <summary>
        /// 複数アカウント対応
        /// </summary>
        Application
    }
}
