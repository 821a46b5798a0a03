namespace MapSend.GroundSpeakAPI {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MembershipLevel", Namespace="http://schemas.datacontract.org/2004/07/Groundspeak.API.AuthorizationLib")]
    public enum MembershipLevel : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Undefined = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Basic = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Premium = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Charter = 20,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PQSearchTypes", Namespace="http://schemas.datacontract.org/2004/07/Groundspeak.Web.PocketQueries")]
    public enum PQSearchTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bookmark = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogEntries = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MyFinds = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserRoute = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Backlog = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Priority = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Offline = 8,
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "SharedUtilities.ApprovalStatus", Namespace = "http://schemas.datacontract.org/2004/07/Souvenirs.Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum SharedUtilitiesApprovalStatus : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Approved = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denied = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotSubmitted = 3,
    }
}
