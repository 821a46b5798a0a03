namespace MapSend.NGService
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void vantagepoint_nationalgeographic_v1CompletedEventHandler(object sender, vantagepoint_nationalgeographic_v1CompletedEventArgs e);
}
