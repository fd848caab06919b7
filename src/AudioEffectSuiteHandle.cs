/*
 * Declares a callback signature that receives an analytics send status argument.
 */
using LanroNo.Interface;
using AudioFxSettings;
using LanroNo.utils;
namespace LanroNo
{
    public delegate void HandleSendCompleteHandler(Nokia.Analytics.AnalyticsSendStatusArgs e);
}
