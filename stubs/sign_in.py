# Sign-in stand-in: prints an HS256 token for USER ROLE, signed with the host's AuthServer:SigningKey.
import base64, hashlib, hmac, json, sys, time
key = json.load(open(sys.path[0] + "/../host/Zalvotia.Ics.EquipmentEE.HttpApi.Host/appsettings.json"))["AuthServer"]["SigningKey"]
b64 = lambda b: base64.urlsafe_b64encode(b).rstrip(b"=").decode()
body = b64(b'{"alg":"HS256"}') + "." + b64(json.dumps({"sub": sys.argv[1], "role": sys.argv[2], "exp": int(time.time()) + 3600}).encode())
print(body + "." + b64(hmac.new(key.encode(), body.encode(), hashlib.sha256).digest()))
