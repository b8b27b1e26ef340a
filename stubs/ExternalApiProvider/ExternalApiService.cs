// Stand-in for the monitoring server's External API: answers the operations of IExternalApiProvider
// that the back end calls, computed from the data file and the request.
using System.Collections.Concurrent;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using ExternalApiInterface;
using Shared.Module;

namespace ExternalApiProvider;

public sealed class ExternalApiService(StandInData data, string thumbprint, TextWriter log)
{
	const string Namespace = "http://tempuri.org/";
	const string ActionPrefix = "http://tempuri.org/IExternalApiProvider/";
	const int DefaultPageSize = 100;
	static readonly string[] NoTicketOperations = ["GetThumbprint", "Authenticate", "AuthenticateByApiKey", "CreateCancellationToken", "CancelRequest"];

	readonly ConcurrentDictionary<string, DateTime> _tickets = new();
	readonly ConcurrentDictionary<string, string> _cancellationTags = new();

	public Message Handle(Message request)
	{
		var operation = request.Headers.Action[ActionPrefix.Length..];
		var token = Header(request, "TokenHeader");
		var tag = token != null && _cancellationTags.TryGetValue(token, out var found) ? found : null;
		var ticketState = NoTicketOperations.Contains(operation) ? "not needed" : TicketState(Header(request, "ContextHeader"));
		log.WriteLine($"{operation} token={token} tag={tag} ticket={ticketState}");
		Message reply;
		try
		{
			if (ticketState is "none" or "unknown")
				throw Fault(GenericFaultStatus.Unauthorized, "Unauthorized");
			if (ticketState == "expired")
				throw Fault(GenericFaultStatus.Expired, "Ticket expired");
			if (ticketState == "valid")
				Thread.Sleep(data.ResponseDelay);
			using var body = request.GetReaderAtBodyContents();
			body.ReadStartElement(operation, Namespace);
			var result = Answer(operation, body);
			reply = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, ActionPrefix + operation + "Response", new Body(writer =>
			{
				writer.WriteStartElement(operation + "Response", Namespace);
				if (result != null)
					new DataContractSerializer(result.GetType(), operation + "Result", Namespace).WriteObject(writer, result);
				writer.WriteEndElement();
			}));
		}
		catch (FaultException<GenericFault> fault)
		{
			log.WriteLine($"{operation} fault {fault.Detail.Status}: {fault.Message}");
			reply = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, ActionPrefix + operation + "GenericFaultFault", new Body(writer => WriteFault(writer, fault)));
		}
		reply.Headers.RelatesTo = request.Headers.MessageId;
		return reply;
	}

	object? Answer(string operation, XmlDictionaryReader body)
	{
		switch (operation)
		{
			case "GetThumbprint":
				return thumbprint;
			case "Authenticate":
				var login = Read<LoginRequestDto>(body, "request");
				return Login(data.Accounts.Any(account => account.Username == login.Username && account.Password == login.Password));
			case "AuthenticateByApiKey":
				var apiKeyLogin = Read<ApiKeyLoginRequestDto>(body, "request");
				return Login(data.Accounts.Any(account => account.Username == apiKeyLogin.ServiceRegistrationToken && account.ApiKeys.Contains(apiKeyLogin.ApiKey)));
			case "CreateCancellationToken":
				var newToken = Guid.NewGuid().ToString("N");
				_cancellationTags[newToken] = Read<string>(body, "tag");
				log.WriteLine($"created token={newToken} tag={_cancellationTags[newToken]}");
				return newToken;
			case "CancelRequest":
				log.WriteLine($"cancelled token={Read<string>(body, "token")} tag={Read<string>(body, "tag")}");
				return null;
			case "GetUsers":
				return data.Users;
			case "GetClients":
				return data.Clients;
		}
		var query = Read<QueryObjectDto?>(body, "query");
		switch (operation)
		{
			case "GetAppStatistics":
				return InRange(data.AppStatistics, query, statistics => statistics.TimeOfDay).ToList();
			case "GetUrlStatistics":
				return InRange(data.UrlStatistics, query, statistics => statistics.TimeOfDay).ToList();
			case "GetUserProductivity":
				return InRange(data.UserProductivity, query, productivity => productivity.Date.DateTime).ToList();
			case "GetSessions":
				var sessions = Page(InRange(data.Sessions, query, session => session.LoginDate), query, session => session.SessionId, out var afterSessionId);
				return new SessionResultDto { Sessions = [.. sessions], AfterSessionId = (int?)afterSessionId };
			case "GetSessionsProductivity":
				var inRange = InRange(data.Sessions, query, session => session.LoginDate).OrderBy(session => session.SessionId).ToList();
				var pageSize = PageSize(query);
				return new SessionProductivityResultDto { TotalCount = inRange.Count, Results = inRange.Skip((query?.PageIndex ?? 0) * pageSize).Take(pageSize).ToList() };
			case "GetAlerts":
				var alerts = Page(InRange(data.Alerts, query, alert => alert.Date), query, alert => alert.ActivityId, out var afterActivityId);
				return new AlertResultDto { Alerts = alerts, AfterActivityId = afterActivityId };
			case "GetEndpointAccessRequests":
				var requests = Page(InRange(data.AccessRequests, query, accessRequest => accessRequest.RequestedAt), query, accessRequest => accessRequest.Id, out var afterId);
				return new ExternalApiInterface.AccessRequests.EndpointAccessRequestsResultDto { Requests = requests, AfterId = (int?)afterId };
		}
		throw Fault(GenericFaultStatus.NotAllowedAction, $"Operation {operation} is not served");
	}

	LoginResultDto Login(bool accepted)
	{
		var ticket = accepted ? Guid.NewGuid().ToString("N") : "";
		if (accepted)
			_tickets[ticket] = DateTime.UtcNow;
		return new LoginResultDto { Ticket = ticket };
	}

	string TicketState(string? ticket) =>
		ticket == null ? "none"
		: !_tickets.TryGetValue(ticket, out var issued) ? "unknown"
		: DateTime.UtcNow - issued > data.TicketLifetime ? "expired"
		: "valid";

	static IEnumerable<T> InRange<T>(IEnumerable<T> items, QueryObjectDto? query, Func<T, DateTime> date)
	{
		if (query?.StartDate > query?.EndDate)
			throw Fault(GenericFaultStatus.InvalidOperationException, "StartDate is after EndDate");
		return items.Where(item => !(date(item) < query?.StartDate) && !(date(item) > query?.EndDate));
	}

	/// <summary>
	/// The items whose id is above the query's After, in id order, one page of them; afterId is the
	/// last id sent when more remain.
	/// </summary>
	static List<T> Page<T>(IEnumerable<T> items, QueryObjectDto? query, Func<T, long> id, out long? afterId)
	{
		var remaining = items.Where(item => !(id(item) <= query?.After)).OrderBy(id).ToList();
		var page = remaining.Take(PageSize(query)).ToList();
		afterId = remaining.Count > page.Count ? id(page[^1]) : null;
		return page;
	}

	static int PageSize(QueryObjectDto? query) => query?.PageSize > 0 ? query.PageSize : DefaultPageSize;

	static T Read<T>(XmlDictionaryReader body, string name) =>
		(T)new DataContractSerializer(typeof(T), name, Namespace).ReadObject(body)!;

	static string? Header(Message message, string name)
	{
		var index = message.Headers.FindHeader(name, "");
		return index < 0 ? null : message.Headers.GetHeader<string>(index);
	}

	static FaultException<GenericFault> Fault(GenericFaultStatus status, string reason) =>
		new(new GenericFault { Status = status }, new FaultReason(reason));

	static void WriteFault(XmlDictionaryWriter writer, FaultException<GenericFault> fault)
	{
		const string soap = "http://www.w3.org/2003/05/soap-envelope";
		writer.WriteStartElement("s", "Fault", soap);
		writer.WriteStartElement("Code", soap);
		writer.WriteStartElement("Value", soap);
		writer.WriteQualifiedName("Sender", soap);
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteStartElement("Reason", soap);
		writer.WriteStartElement("Text", soap);
		writer.WriteAttributeString("xml", "lang", null, "en-US");
		writer.WriteString(fault.Message);
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteStartElement("Detail", soap);
		new DataContractSerializer(typeof(GenericFault)).WriteObject(writer, fault.Detail);
		writer.WriteEndElement();
		writer.WriteEndElement();
	}

	sealed class Body(Action<XmlDictionaryWriter> write) : BodyWriter(true)
	{
		protected override void OnWriteBodyContents(XmlDictionaryWriter writer) => write(writer);
	}
}
