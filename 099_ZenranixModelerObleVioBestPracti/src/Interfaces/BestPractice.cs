namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    /// <summary>
    /// One rule of the Best Practice Bot: its category, code (e.g. MXP002), the short text shown
    /// for the code, the link into the documentation and the group it is listed under.
    /// </summary>
    public class BestPractice
    {
        public BestPractice(BestPracticeCategory category, string code, string codeDescription, string documentationUrl, BestPracticeBotCodeGroup codeGroup)
        {
            Category = category;
            Code = code;
            CodeDescription = codeDescription;
            DocumentationUrl = documentationUrl;
            CodeGroup = codeGroup;
        }

        public BestPracticeCategory Category { get; }
        public string Code { get; }
        public string CodeDescription { get; }
        public string DocumentationUrl { get; }
        public BestPracticeBotCodeGroup CodeGroup { get; }

        public override string ToString() => Code;
    }

    public enum BestPracticeCategory
    {
        Performance,
        Security,
        DomainModel
    }

    public enum BestPracticeBotCodeGroup
    {
        DomainModel,
        IntegrationRepresentation,
        Microflow,
        Model,
        Mx,
        Mxp,
        Page,
        Performance,
        Security
    }
}
