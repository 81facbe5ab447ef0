create table admin (name varchar(50), pwd varchar(50));
create table img (myid integer primary key autoincrement, imgname varchar(50), name varchar(50), bz text, ip varchar(50),
  dj integer default 0, pl integer default 0, addtime datetime default (strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')));
create table img_pl (id integer primary key autoincrement, imgid integer, name varchar(50), nr text, ip varchar(50),
  time datetime default (strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')));
create table Install (wzname varchar(500), wzurl varchar(500), wzltname varchar(500), wzlturl varchar(500), zzemail varchar(500), zzqq varchar(500));
insert into admin values ('admin', '21232f297a57a5a743894a0e4a801fc3');
insert into Install values ('大头帖', '/', '大头帖论坛', '/', 'admin@localhost', '10000');
