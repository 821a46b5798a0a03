namespace MapSend.DGService {
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void authenticateUserCompletedEventHandler(object sender, authenticateUserCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void vantagepoint_digitalglobe_v1CompletedEventHandler(object sender, vantagepoint_digitalglobe_v1CompletedEventArgs e);
}
