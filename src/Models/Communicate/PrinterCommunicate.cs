/*
 * Fetches a printer's device ID over SNMP on a background thread, then passes to the base class's
 * update only when that request got an answer.
 */
using DralaRia.Models.Information;
using System;
using System.Threading.Tasks;

namespace DralaRia.Models.Communicate
{
	public class PrinterCommunicate : PrinterInfo
	{
		public PrinterCommunicate(string nickname, string ipAddress, string domainName)
			: base(nickname, ipAddress, domainName)
		{
		}

		~PrinterCommunicate()
		{

		}

		/// <summary>
		/// プリンタのデバイスIDの値を更新します。
		/// </summary>
		/// <returns>更新に成功したか。</returns>
		public override async Task<bool> UpdateDeviceID()
		{
			DeviceIDAnalysisDone = false;
			ConnectionFailed = false;

			// This flag stays false on failure and is set true only after the SNMP get succeeds,
			// before the base update runs.
			m_bsnmpCommunicate = false;
			if (!await Task.Run(() => StartSNMPCommunicate()).ConfigureAwait(false))
			{
				ConnectionFailed = true;
				return false;
			}

			m_bsnmpCommunicate = true;
			if (!await base.UpdateDeviceID().ConfigureAwait(false))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// SNMP通信を開始します。
		/// </summary>
		/// <returns>通信に成功したか。</returns>
		private bool StartSNMPCommunicate()
		{
			// Both timeouts are two fifths of the controller interval in integer math, so 1000
			// gives 400 and 2 gives 0.
			m_deviceIDRecvByte = SNMP.get(m_deviceIDPacket, m_ipAddress, "get", "1.3.6.1.4.1.25816.3.2.1.1", (ControllerCommunicate.Controller.ConnectionInterval * 2 / 5), (ControllerCommunicate.Controller.ConnectionInterval * 2 / 5), "");

			if (m_deviceIDRecvByte == -1)
			{
				return false;
			}

			return true;
		}
	}
}
