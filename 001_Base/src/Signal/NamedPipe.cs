/*
 * Sends and receives single text messages between processes over a named pipe called _portName on
 * machine _ipPath. Each Send starts a background thread that takes _sendLock, stores its text in
 * _sendData and runs PipeClient, which connects, writes one line and closes. Receive starts a
 * background thread that creates the server stream and begins an asynchronous wait for a client.
 * CallBackReceiveData then reads everything the client wrote, raises the event, disconnects and
 * waits again, so one server stream serves clients one after another. Received text and exception
 * text both reach callers only through _resultCallBackEvent: state is true for data and false for
 * errors.
 */
using System;
using System.IO.Pipes;
using System.IO;
using System.Threading;
using System.Security.Principal;
namespace Base.Signal
{
    /// <summary>
    /// 题目描述：利用管道进行本机进程之间通信
    /// </summary>
    public class NamedPipe : IDisposable
    {
        public delegate void ResultCallBackPoint(bool state, string msg);
        /// <summary>
        /// Raised on the send thread, the receive thread or an I/O completion thread, never on the
        /// thread that called Send or Receive.
        /// </summary>
        public event ResultCallBackPoint _resultCallBackEvent;

        /// <summary>
        /// Shared by all send threads. It is written and read only while _sendLock is held, so
        /// concurrent Send calls connect one at a time and each one writes its own text.
        /// </summary>
        private string _sendData;
        private readonly object _sendLock = new object();
        private string _portName;
        private string _ipPath;

        //用于接受信息
        Thread pipeServerThread;
        private NamedPipeServerStream namedPipeServerStream;

        //用户发送消息
        Thread pipeCliendThread;
        /// <summary>
        /// Replaced on every PipeClient run. Each connection ends when the writer is closed, and
        /// Dispose does not touch this stream.
        /// </summary>
        private NamedPipeClientStream namedPipeClientStream;

        /// <summary>
        /// 管道通信
        /// </summary>
        /// <param name="portName">端口号</param>
        /// <param name="ipPath">ip地址，本地请写"."（不要选择引号</param>
        public NamedPipe(string portName,string ipPath=".")
        {
            _portName = portName;
            _ipPath = ipPath;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="sendData"></param>
        public void Send(string sendData)
        {
            // The thread captures this call's text and copies it into the shared field only after
            // taking the lock.
            string data = sendData;
            pipeCliendThread = new Thread(() =>
            {
                lock (_sendLock)
                {
                    _sendData = data;
                    PipeClient();
                }
            });
            pipeCliendThread.IsBackground = true;
            pipeCliendThread.Start();
        }

        private void PipeClient()
        {
            try
            {
                // The pipe name is _portName on server _ipPath, where "." means the local machine.
                namedPipeClientStream = new NamedPipeClientStream(_ipPath, _portName, PipeDirection.InOut, PipeOptions.None);
                // Waits up to 10000 ms for a free server instance. A timeout or a missing server
                // throws, and the exception text is reported through the event with state false.
                namedPipeClientStream.Connect(10000);//连接超时
                StreamWriter writer = new StreamWriter(namedPipeClientStream);
                // WriteLine appends a newline, so the receiver's ReadToEnd returns the text
                // followed by a line break.
                writer.WriteLine(_sendData);
                writer.Flush();
                // Closing the writer also closes the pipe. That end of stream is what lets the
                // server's ReadToEnd return.
                writer.Close();
            }
            catch (Exception ex)
            {
                CallBackMsg(false, ex.ToString());
            }
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        public void Receive()
        {
            pipeServerThread = new Thread(PipeServer);
            pipeServerThread.IsBackground = true;
            pipeServerThread.Start();
        }

        private void PipeServer()
        {
            try
            {
                PipeSecurity pipeSecurity = new PipeSecurity();
               
                // Grants read and write to authenticated users, so processes running under other
                // accounts can connect.
                pipeSecurity.SetAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), PipeAccessRights.ReadWrite, System.Security.AccessControl.AccessControlType.Allow));
                // Mono outside Windows has no pipe ACLs: the constructor taking a PipeSecurity throws
                // PlatformNotSupportedException there, so the pipe is made without one.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    namedPipeServerStream = new NamedPipeServerStream(_portName, PipeDirection.InOut, 10, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 1024, 1024,pipeSecurity);
                else
                    namedPipeServerStream = new NamedPipeServerStream(_portName, PipeDirection.InOut, 10, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 1024, 1024);
                // The stream is passed as AsyncState so the callback takes it from the result. The
                // receive thread ends right after this call, and listening continues on I/O
                // callbacks.
                namedPipeServerStream.BeginWaitForConnection(new AsyncCallback(CallBackReceiveData), namedPipeServerStream);
            }
            catch(Exception ex)
            {
                CallBackMsg(false, ex.ToString());
            }
           
        }

        private void CallBackReceiveData(IAsyncResult result)
        {
            try
            {
                NamedPipeServerStream namedPipeServerStream = (NamedPipeServerStream)result.AsyncState;
                // Completes the pending wait. If the stream has been disposed this throws, the
                // error is reported, and the loop stops because no new wait is started.
                namedPipeServerStream.EndWaitForConnection(result);
                StreamReader reader = new StreamReader(namedPipeServerStream);
                // ReadToEnd blocks until the client closes its end, so each connection carries
                // exactly one message.
                CallBackMsg(true, reader.ReadToEnd());
                // Disconnect frees this instance so the same stream can accept the next client in
                // the wait started below.
                namedPipeServerStream.Disconnect();
                namedPipeServerStream.BeginWaitForConnection(new AsyncCallback(CallBackReceiveData), namedPipeServerStream);
            }
            catch (Exception ex)
            {
                CallBackMsg(false, ex.ToString());
            }
        }

        private void CallBackMsg(bool state,string msg)
        {
            if (_resultCallBackEvent != null)
            {
                _resultCallBackEvent(state, msg);
            }
        }

        public  void Dispose()
        {
            // Aborts the worker threads and disposes the server stream, which ends the pending
            // connection wait. A client stream used by a running send is not closed here.
            if (pipeCliendThread != null)
            {
                pipeCliendThread.Abort();
                pipeCliendThread = null;
            }
            if (pipeServerThread != null)
            {
                pipeServerThread.Abort();
                pipeServerThread = null;
            }
            if (namedPipeServerStream != null)
            {
                namedPipeServerStream.Dispose();
                namedPipeServerStream = null;
            }
        }
    }
}
