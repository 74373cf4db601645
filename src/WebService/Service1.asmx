<%@ WebService Language="C#" CodeBehind="Service1.asmx.cs" Class="BridaRel.Service1" %>
