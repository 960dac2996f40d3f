/*
 * Data holder for one store app's id, name, publisher, logo URL and privacy flag; the constructor
 * copies each argument unchecked, so null values pass straight through.
 */
namespace Zenranix.Modeler.WindowsShell {
    public class AppItem {
        public string AppId { get; set; }
        public string Name { get; set; }
        public string Publisher { get; set; }
        public string LogoUrl { get; set; }
        public bool IsPrivate { get; set; }
        public AppItem(string appId, string name, string publisher, string logoUrl, bool isPrivate) {
            this.AppId = appId;
            this.Name = name;
            this.Publisher = publisher;
            this.LogoUrl = logoUrl;
            this.IsPrivate = isPrivate;
        }
    }
}
