using System;

namespace RENDALOR.Toolbox.CS.Declarations.Tools
{
    /// <summary>
    /// The sub-folders of the configuration folder.
    /// </summary>
    public enum ConfigFolderDeploymentSubcategory
    {
        Docs
    }

    public static class ConfigFolderDeploymentSubcategoryStrings
    {
        /// <summary>
        /// The folder name of <paramref name="subcategory"/> under the configuration folder.
        /// </summary>
        public static string DeploymentSubcategoryToPhysicalFolderName(ConfigFolderDeploymentSubcategory subcategory)
        {
            switch (subcategory)
            {
                case ConfigFolderDeploymentSubcategory.Docs:
                    return "Docs";
                default:
                    throw new ArgumentOutOfRangeException(nameof(subcategory), subcategory, null);
            }
        }
    }
}
