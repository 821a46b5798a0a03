using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace MapSend.AUService {
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void GetVersionInfosCompletedEventHandler(object sender, GetVersionInfosCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void IsLastVersionCompletedEventHandler(object sender, IsLastVersionCompletedEventArgs e);
}
