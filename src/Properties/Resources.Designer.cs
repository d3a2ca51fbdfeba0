namespace WebBuilder.Properties {

    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("WebBuilder.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string adsUrl {
            get { return ResourceManager.GetString("adsUrl"); }
        }

        internal static string newsUrl {
            get { return ResourceManager.GetString("newsUrl"); }
        }
    }
}
